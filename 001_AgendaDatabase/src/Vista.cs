namespace AgendaDatabase {
  class Vista {
  }
}
