/*
 * Declares Vista, an internal class with no members or behavior.
 */
namespace AgendaDatabase {
  class Vista {
  }
}
