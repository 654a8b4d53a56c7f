/*
 * Shows the child options of one element in a drop-down list and, when the selection changes,
 * builds the control for the chosen option inside its own panel. It then grows its own height and
 * its containers' heights to fit the new control. The constructor fills the list from the
 * element's children and restores the saved selection from the element's value. For one document
 * it also preloads the goods option from a role attribute read from a sibling control. The
 * selection handler deletes the controls of the previous choice (tracked by oldSelection), writes
 * the new index into the element, creates the new child at a computed tree position and reports
 * the validity change. The add and delete overrides wrap the base behaviour with extra steps for
 * payment details under the unified contribution.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Utilities;
using PCTLib;
using PCTAlbero;
using System.Xml.Linq;

namespace PCTAlbero
{
   public class NamedChoice : Controllo
   {
      #region Attributi Controlli

      /// <summary>
      /// Kind of goods in play, read by the selection handler to decide which goods options to
      /// build. It holds IMMOBILE, the first enum member, until the constructor or
      /// CaricaComboBeniInBaseAlRuolo sets it.
      /// </summary>
      private eTipoBene TipoBene ;
      /// <summary>
      /// A stored element value equal to this marks movable goods when the constructor restores a
      /// saved selection.
      /// </summary>
      private const String SvaloreBeneMobile = "1" ;

      /// <summary>
      /// Text of the last built choice, used to find that choice's controls (spaces removed) and
      /// delete them before the next one is built. It stays null until the handler first builds a
      /// child, and the work tied to a previous choice is skipped while it is empty.
      /// </summary>
      private string oldSelection ;

      #endregion

      #region Componenti form

      public ComboBox _comboChoice ;
      /// <summary>
      /// Holds the control built for the current choice. Its height starts at zero and grows by the
      /// child's height, and ricalcolaValiditaElementi reads its first control.
      /// </summary>
      public Panel _elementi ;
      private Label _lbDescrizione ;
      private ToolTip _tooltipChoice ;

      private System.ComponentModel.IContainer components ;

      #endregion

      // COSTRUTTORI
      public NamedChoice( ) {
         
         InitializeComponent( ) ;
      }
      protected override void Dispose( bool bDisposing ) {
         
         if( bDisposing && ( components != null ) )
            components.Dispose( ) ;
         base.Dispose( bDisposing ) ;
      }
      /// <summary>
      /// costruisce un controllo da da un elemento preso come input.
      /// </summary>
      /// <param name="elemento">elemento di riferimento</param>
      /// <param name="nodi">albero al quale collegare il controllo</param>
      /// <param name="nPos">posizione del nodo nella collezione 'nodi'</param>
      /// <param name="guida"></param>
      internal NamedChoice( Elemento elemento, TreeNodeCollection nodi, Int32 nPos, SequenceToplevel parent, GuidaAdAlbero guida ) :
         base( elemento, nodi, true, parent, guida ) {
            
         InitializeComponent( ) ;

         // For these two document and element pairs the options are sorted by name before the
         // combo is filled, so the item order, and the indices stored as values, follow the sorted
         // list.
         if( elemento.CategoriaAtto.EqualsIgnoreCase( "Parte" ) ) {
            if( ( elemento.sNome.EqualsIgnoreCase( "Deposito" ) && elemento.DocumentName.EqualsIgnoreCase( "IstanzaGenerica" ) ) ||
                ( elemento.sNome.EqualsIgnoreCase( "Istanze" ) && elemento.DocumentName.EqualsIgnoreCase( "MemoriaGenerica" ) ) ) {
               
               Elemento.SortListaBySnome( elemento ) ;
            }
         }

         // Pushes the child panel below the attribute panel so the two do not overlap.
         if( _attributi.Height != 0 ) {
            _elementi.Top += _attributi.Height ;
         }

         // se l'elemento non ha contenuto non manipolo i controlli interni per ovvi motivi.
         if( elemento.lista.Count == 0 ) {
            // Returning here also skips the description label, the validity flags and the goods
            // preload below.
            return ;
         }

         // Item i shows the beautified name of elemento.lista[i]. The selection handler relies on
         // this one-to-one order to map an index back to an element.
         foreach( Elemento opzione in elemento.lista ) {
            String sNome = Comuni.beautify( opzione.sNome ) ;
            _comboChoice.Items.Add( sNome ) ;
         }

         // se di default non ho nessun valore allora di default viene impostato l'indice 0 cioè "vuoto"
         if( _elemento.sValore == null ) {
            _comboChoice.SelectedIndex = 0 ;
         }
         else {
            // A stored value equal to the movable marker presets MOBILE before the index is
            // restored, so the goods children built by the handler are the movable ones.
            if( _elemento.sValore == SvaloreBeneMobile ) {
               this.TipoBene = eTipoBene.MOBILE ;
            }

            // For the deposito element of this document the value is matched by text. The
            // beautified stored value is compared with each item, the first match is selected and
            // the element is marked used; with no match the selection is left as it is.
            if( guida.documento.categoria.sNome == "Parte" && 
                guida.documento.name == "IstanzaGenerica" && 
                _elemento.sNome == "deposito" ) {
               
               // A blank or whitespace-only value clears the selection instead of matching.
               if( string.IsNullOrWhiteSpace( _elemento.sValore ) ) {
                  _comboChoice.SelectedIndex = -1 ;
               }
               else {
                  for( int i = 0; i < _comboChoice.Items.Count; i++ ) {
                     if( PCTLib.Comuni.beautify( _elemento.sValore ).Equals( _comboChoice.Items[i] ) ) {
                        _elemento.nStato = Elemento.Stato.USATO ;
                        _comboChoice.SelectedIndex = i ;
                        break ;
                     }
                  }
               }
            }
            else {
               // Elsewhere the value is the item index, e.g. "2" selects the third option, and a
               // non-numeric value falls back to 0. A changed index raises
               // comboChoiceSelectedIndexChanged during construction.
               _comboChoice.SelectedIndex = Utilities.Utilita.IsNumeric( _elemento.sValore ) ?
                  Int32.Parse( _elemento.sValore ) : 0 ;
            }
         }

         if( !string.IsNullOrEmpty( elemento.sDescrizione ) ) {
            _lbDescrizione.Text = elemento.sDescrizione ;
         }
         else {
            _lbDescrizione.Visible = false ;
         }

         // Content is taken as valid before the first validity refresh.
         _bContenutoValido = true ;

         aggiornaValidita( ) ;

         // Without a parent sequence there is no sibling control to read a role from, so the goods
         // preload is skipped.
         if( _parent == null ) {
            return ;
         }

         // For the goods element of IscrizioneRuoloPignoramento, the ruolo attribute of the
         // sibling destinazione control decides which goods option is preselected. A missing
         // control or attribute passes an empty role, which only disables the combo and refreshes
         // content and validity.
         if( _elemento.sNome.EqualsIgnoreCase( "beni" ) ) {
            try {
               if( guida.documento.name == "IscrizioneRuoloPignoramento" ) {
                  Controllo pignoramento = parent.getControllo( "destinazione", false );

                  String scelta = "" ;
                  if( pignoramento != null ) {
                     foreach( Elemento figlio in pignoramento._elemento.attributi ) {
                        if( figlio.sNome.EqualsIgnoreCase( "ruolo" ) ) {
                           scelta = figlio.sValore ;
                           break ;
                        }
                     }
                  }

                  CaricaComboBeniInBaseAlRuolo( scelta ) ;
               }
            }
            catch( Exception err ) {
               // Errors are logged and rethrown only in debug runs; otherwise they are ignored and
               // construction completes.
               if( Utilita.sonoInDebug() ) {
                  GestioneErrori.WriteLogError( VarUtilities.LogType.PCT_Generici, err ) ;
                  throw err ;
               }
            }
         }
      }

      // PUBBLICI
      public void ScegliEstensioneDatiRito( String oggetto ) {

         // Acts only on the EstensioneDatiRito element. It maps three fixed subject texts to
         // option indices that assume that element's option order, and any other text leaves the
         // selection unchanged. A changed index fires the selection handler.
         if( _elemento == null || _elemento.sNome != "EstensioneDatiRito" ) {
            return ;
         }

         switch( oggetto ) {
            case "Espropriazione mobiliare presso il debitore": {
               _comboChoice.SelectedIndex = 1 ;
            } break ;

            case "Espropriazione mobiliare presso terzi": {
               _comboChoice.SelectedIndex = 2 ;
            } break ;

            case "Espropriazione immobiliare": {
                _comboChoice.SelectedIndex = 0 ;
            } break ;
         }
      }

      public void CaricaComboBeniInBaseAlRuolo( String elementoScelto ) {
         // The role is beautified and compared in lower case. One role sets MOBILE and the other
         // IMMOBILE, and each passes the lower-case option label to look for. Any other role keeps
         // TipoBene and passes an empty label, so nothing is selected.
         String SceltaBene = PCTLib.Comuni.beautify( elementoScelto ) ;
         if( SceltaBene.ToLower() == "esecuzioni civili" ) {
            this.TipoBene = eTipoBene.MOBILE ;
            caricaComboBeni( "bene mobile" ) ;
         }
         else if( SceltaBene.ToLower() == "espropriazioni immobiliari" ) {
            this.TipoBene = eTipoBene.IMMOBILE ;
            caricaComboBeni( "bene immobile" ) ;
         }
         else {
            caricaComboBeni( "" ) ;
         }
      }

      protected internal override void aggiungi( ) {
          
          
          // For EstremiPagamento, the sibling Importo control is first flagged as having payment
          // details. The base add then runs only if the telematic receipt step allows it, and it
          // is followed by removal of the debt attribute.
          if ( _elemento.sNome == "EstremiPagamento" ) {
              SequenceToplevel controllo = _parent;

              ImportoContributoUnificato _contributo = ( ImportoContributoUnificato )controllo.getControllo("Importo") ;
              if ( _contributo != null ) {
                  _contributo.isEstremiPagamento = true ;
              }

              // A false answer means nothing is added and the debt control stays.
              if( eliminaRicevutaTelematica() ) {  
                  base.aggiungi( ) ;
                  eliminaDebito() ;
              }
          }
          else {
              base.aggiungi( ) ;
          }
      }
      /// <summary>
      /// Deletes the first attribute control named debito in the sibling Importo control. If the
      /// parent node then has no child nodes and Importo holds a Lottomatica node, that node is put
      /// back under the parent.
      /// </summary>
      private void eliminaDebito() {
          //se l'elemento parent è contributo unificato elimino il debito
          if ( _parent != null && _parent != null && _parent._elementi != null && _parent._elementi.Controls != null ) {
              SequenceToplevel contributo = _parent ;
              ImportoContributoUnificato _contributo = ( ImportoContributoUnificato )contributo.getControllo("Importo") ;
              if ( _contributo != null && _contributo._attributi != null && _contributo._attributi.Controls != null ) {
                  foreach( Controllo _controllo in _contributo._attributi.Controls ) {
                      if ( _controllo._elemento.sNome == "debito" ) {
                          _controllo.elimina( true , false , true ) ;
                          break ;
                      }
                  }
              
                  if( _parent._nodo.Nodes.Count == 0 && _contributo.LottoMaticaNode != null ) {
                      _parent._nodo.Nodes.Add( _contributo.LottoMaticaNode ) ;
                  }
              }
          }
      }
      /// <summary>
      /// Passes on the Importo control's answer from disabilitaEliminaRicTel. With no parent, panel
      /// or Importo control it returns true, so aggiungi goes ahead.
      /// </summary>
      private bool eliminaRicevutaTelematica() {
          //se l'elemento parent è contributo unificato elimino la ricevuta telematica
          if ( _parent != null && _parent != null && _parent._elementi != null && _parent._elementi.Controls != null ) {
              SequenceToplevel contributo = _parent ;
              ImportoContributoUnificato _contributo = ( ImportoContributoUnificato )contributo.getControllo( "Importo" ) ;
              if ( _contributo != null ) {
                  return _contributo.disabilitaEliminaRicTel() ;
              }
          }
          return true ;
      }
      protected internal override void elimina( Boolean forzaSalvataggioDatiPCT ,
                                                Boolean isXSChoiceComplessoComboChange,
                                                Boolean ForzaRimozioneCompletaControllo = true ) {

          // For EstremiPagamento under ContributoUnificato, the controls of the previous choice
          // are deleted with forced saving before the base delete removes this control.
          if ( _elemento.padre.sNome == "ContributoUnificato" 
              && _elemento.sNome == "EstremiPagamento" 
              && !String.IsNullOrEmpty( oldSelection ) ) {

              // The previous item text is used without spaces, e.g. "Bene mobile" is looked up as
              // "Benemobile".
              List<Controllo> lista = Controllo.getControlliTutti( oldSelection.Replace(" ","") , _elementi ) ;
              foreach( Controllo controllo in lista ) {
                  controllo.elimina( true, false, true ) ;
              }
          }
          base.elimina( forzaSalvataggioDatiPCT ,
                        isXSChoiceComplessoComboChange,
                        ForzaRimozioneCompletaControllo ) ;
      }
      public void caricaComboBeni( String elementoScelto ) {
         // Disables the combo, then, for a non-empty label, walks the options while counting
         // distinct beautified names. It selects the count reached at the first name whose
         // lower-case text equals the label, so the label must already be lower case. A repeated
         // name is neither counted nor tested, e.g. with names A, A, B a label matching B selects
         // position 1.
         _comboChoice.Enabled = false ;
         if( elementoScelto != "" ) {
            int position = 0 ;
            Dictionary< string , string > Map = new Dictionary< string , string >() ;
            foreach( Elemento condizione in _elemento.lista ) {                    
               String s = PCTLib.Comuni.beautify( condizione.sNome ) ;
               if( !Map.ContainsKey( s ) ) {
                  Map.Add( s , s ) ;

                  if( s.ToLower() == elementoScelto ) {
                     _comboChoice.SelectedIndex = position ;
                     break ;
                  }
                  position ++ ;
               }
            }
         }

         // Content and validity are refreshed whether or not a match was found, and the combo
         // stays disabled either way.
         aggiornaContenuto( ) ;
         aggiornaValidita( ) ;
      }
      internal Controllo getControllo( String sNome ) {
         // Returns the first control in the child panel whose element name matches, ignoring case,
         // or null when none does.
         foreach( Controllo c in _elementi.Controls ) {
            if( c._elemento.sNome.EqualsIgnoreCase( sNome ) ) {
                return c ;
            }
         }
         return null ;
      }

      protected internal override void setAbilitato( Boolean bAbilitato ) {
         base.setAbilitato( bAbilitato ) ;

         // Keeps the description label's enabled state in step with the control's.
         if( _lbDescrizione != null ) {
            _lbDescrizione.Enabled = _bAbilitato ;
         }
      }

      protected internal override void ricalcolaValiditaElementi( ) {
         if( _elementi == null ) {
            return ;
         }
         
         // Only the first control in the child panel decides: the elements count as valid when
         // that child is not in use or is itself valid.
         Controllo c = ( Controllo )_elementi.Controls[0] ;
         
         _bElementiValidi = c._elemento.nStato != Elemento.Stato.USATO ||
                            c.valido ;
      }

      /// <summary>
      /// Creates the combo, the child panel, the description label and the tooltip. It puts the
      /// combo and the panel inside the disablable panel and hooks the selection handler. The child
      /// panel starts with zero height at y 22, just below the 21-pixel combo, and the description
      /// label sits over the combo's area.
      /// </summary>
      private void InitializeComponent( ) {
         this.components = new System.ComponentModel.Container( ) ;
         this._comboChoice = new System.Windows.Forms.ComboBox( ) ;
         this._elementi = new System.Windows.Forms.Panel( ) ;
         this._lbDescrizione = new System.Windows.Forms.Label( ) ;
         this._tooltipChoice = new System.Windows.Forms.ToolTip( this.components ) ;
         this._pnDisabilitabile.SuspendLayout( ) ;
         this.SuspendLayout( ) ;
         // 
         // _pnDisabilitabile
         // 
         this._pnDisabilitabile.Controls.Add( this._elementi ) ;
         this._pnDisabilitabile.Controls.Add( this._comboChoice ) ;
         this._pnDisabilitabile.Controls.SetChildIndex( this._attributi , 0 ) ;
         this._pnDisabilitabile.Controls.SetChildIndex( this._comboChoice , 0 ) ;
         this._pnDisabilitabile.Controls.SetChildIndex( this._elementi , 0 ) ;

         // 
         // _comboChoice
         // 
         this._comboChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) ;
         this._comboChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
         this._comboChoice.Location = new System.Drawing.Point( 198 , 0 ) ;
         this._comboChoice.Name = "_comboChoice" ;
         this._comboChoice.Size = new System.Drawing.Size( 402 , 21 ) ;
         this._comboChoice.TabIndex = 6 ;
         this._comboChoice.SelectedIndexChanged += new System.EventHandler( this.comboChoiceSelectedIndexChanged ) ;
         // 
         // _elementi
         // 
         this._elementi.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) ;
         this._elementi.Location = new System.Drawing.Point( 0 , 22 ) ;
         this._elementi.Name = "_elementi" ;
         this._elementi.Size = new System.Drawing.Size( 600 , 0 ) ;
         this._elementi.TabIndex = 9 ;
         // 
         // _lbDescrizione
         // 
         this._lbDescrizione.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) ;
         this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow ;
         this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle ;
         this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System ;
         this._lbDescrizione.Location = new System.Drawing.Point( 198 , 1 ) ;
         this._lbDescrizione.Name = "_lbDescrizione" ;
         this._lbDescrizione.Size = new System.Drawing.Size( 402 , 20 ) ;
         this._lbDescrizione.TabIndex = 9 ;
         // 
         // NamedChoice
         // 
         this.Controls.Add( this._lbDescrizione ) ;
         this.Name = "NamedChoice" ;
         this.Size = new System.Drawing.Size( 600 , 22 );
         this.Controls.SetChildIndex( this._lbDescrizione , 0 );
         this.Controls.SetChildIndex( this._pnDisabilitabile , 0 );
         this.Controls.SetChildIndex( this._lbNome , 0 );
         this.Controls.SetChildIndex( this._toolbar , 0 );
         this._pnDisabilitabile.ResumeLayout( false ) ;
         this.ResumeLayout( false ) ;

      }
      private void ClearDivorzioNodes() {
         // Rebuilds the parent's child nodes without the two separation nodes. The remaining nodes
         // are collected in order, the collection is cleared and they are added back, so their
         // relative order is kept.
         List<TreeNode> nodes = new List<TreeNode>() ;
         for ( int i = 0 ; i <= ( this._parent._nodo.Nodes.Count - 1 ) ; i++ ) {
             if( this._parent._nodo.Nodes[ i ].Text != "Separazione Consensuale" && 
                 this._parent._nodo.Nodes[ i ].Text != "Separazione Giudiziale" ) {

                 nodes.Add( this._parent._nodo.Nodes[ i ] ) ;
             }
         }
         this._parent._nodo.Nodes.Clear() ;
         
         for ( int i = 0 ; i <= ( nodes.Count - 1 ) ; i++ ) {
             this._parent._nodo.Nodes.Add( nodes[ i ] ) ;
         }
      }

      // eventi
      public void comboChoiceSelectedIndexChanged( Object sender, EventArgs args ) {

         // Height before the change. After a child is added, the growth beyond it is passed on to
         // the WinForms parent and the parent sequence, and the parent's layout, suspended here,
         // is resumed once the child is sized or the handler returns early.
         Int32 hOld = this.Height ;
         if( this.Parent != null ) {
            this.Parent.SuspendLayout() ;
         }
         
          // For EstremiPagamento, edit children are cleared and Importo is flagged when a value
          // exists. Any choice other than Lottomatica drops Importo's saved Lottomatica node.
          if ( _elemento._sNome == "EstremiPagamento" ) {
              clearEditChildren( this.GetType() , this ) ;
              SequenceToplevel parent = _parent ;
              ImportoContributoUnificato Importo = ( ImportoContributoUnificato )parent.getControllo( "Importo" ) ;
              if ( _elemento.sValore != null && Importo != null ) {
                  Importo.isEstremiPagamento = true ;
              }
              
              if ( this._comboChoice.Text != "Lottomatica" && Importo != null ) {
                  Importo.LottoMaticaNode = null ;
              }
          }

         // Runs only after an earlier choice was built. The previous choice's controls are deleted
         // without forced saving, divorce nodes are pruned where relevant, goods references are
         // reset for the goods element, and the data is saved.
         if( !string.IsNullOrEmpty( oldSelection ) ) {
            if( _elemento.padre != null && _elemento.sNome.ToLower() == "datidivorzio" ) {
               ClearDivorzioNodes() ;
            }
            if( _elemento.sNome == "Congiunto" ) {
               ClearDivorzioNodes() ;
            }
            
            List<Controllo> controlli = Controllo.getControlliTutti( oldSelection.Replace( " " , "" ) , _elementi ) ;
            foreach( Controllo controllo in controlli ) {
               controllo.elimina( false , false , true ) ;
            }

            // Changing the goods choice in this document empties every benePignorato element under
            // each DatiDebitore of EstensioneAnagrafica. It then marks every refBene attribute
            // control in the matching tree controls as invalid and refreshes it.
            if( _elemento.sNome == "Beni" && 
                guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni" &&
                _elemento.DocumentName == "IscrizioneRuoloPignoramento" ) {
               
               Elemento elemento = guida.documento.radice.getElemento( "EstensioneAnagrafica", false ) ;
               if( elemento != null ) {
                  var DatiDebitori = elemento.getElementi( "DatiDebitore", true ) ;
                  if( DatiDebitori != null && DatiDebitori.Count > 0 ) {
                     for( int i = 0; i <= DatiDebitori.Count - 1; i++ ) {
                        Elemento DatiDebitore = DatiDebitori[i] ;
                        if( DatiDebitore != null ) {
                           var BeniPignorati = DatiDebitore.getElementi( "benePignorato", true ) ;
                           if( BeniPignorati != null && BeniPignorati.Count > 0 ) {
                              for( int j = 0; j <= BeniPignorati.Count - 1; j++ ) {
                                 Elemento beneP = BeniPignorati[j] ;
                                 if( beneP != null ) {
                                    beneP.svuota() ;
                                 }
                              }
                           }
                        }
                     }
                  }
               }

               // The tree side is reached through placeholders: each placeholder's node holds the
               // sequence control whose panels are searched next.
               if( _parent != null && _parent != null ) {
                  SequenceToplevel dati_sequen = _parent ;
                  SequencePlaceholder Estensione = ( SequencePlaceholder )dati_sequen.getControllo( "EstensioneAnagrafica", false ) ;
                  if( Estensione != null ) {
                     SequenceToplevel eAnag = ( SequenceToplevel )Estensione._nodo._controllo ;
                     if( eAnag != null ) {
                        var DiversioniAnagrafici = Controllo.getControlliTutti( "DatiDebitore", eAnag._elementi ) ;
                        if( DiversioniAnagrafici != null && DiversioniAnagrafici.Count > 0 ) {
                           for( int i = 0; i <= DiversioniAnagrafici.Count - 1; i++ ) {
                              SequencePlaceholder divAgg = ( SequencePlaceholder )DiversioniAnagrafici[i] ;
                              if( divAgg != null ) {
                                 SequenceToplevel contenutoDivAnagr = ( SequenceToplevel )divAgg._nodo._controllo ;
                                 if( contenutoDivAnagr != null ) {
                                    var DiversioniPignorate = Controllo.getControlliTutti( "benePignorato", contenutoDivAnagr._elementi ) ;
                                    if( DiversioniPignorate != null &&
                                        DiversioniPignorate != null &&
                                        DiversioniPignorate.Count > 0 ) {
                                        for( int j = 0; j <= DiversioniPignorate.Count - 1; j++ ) {
                                            SequencePlaceholder divPignorBenePignora = ( SequencePlaceholder )DiversioniPignorate[j] ;
                                            SequenceToplevel contbenePignorato = ( SequenceToplevel )divPignorBenePignora._nodo._controllo ;
                                            var refbenePignorati = Controllo.getControlliTutti( "refBene", contbenePignorato._attributi ) ;

                                            for( int k = 0; k < refbenePignorati.Count; k++ ) {
                                                Controllo riferimento = refbenePignorati[k] ;
                                                riferimento.setValido(false) ;
                                                riferimento.aggiornaValidita() ;
                                            }
                                        }
                                    }
                                 }
                              }
                           }
                        }
                     }
                  }
               }
            }
            salvaDatiPct( ) ;
         }

         // The element value stores the selected index as text, e.g. index 1 stores "1". An index
         // of -1, or one past the option list, stores null.
         if( _comboChoice.SelectedIndex >= 0 && _comboChoice.SelectedIndex < _elemento.lista.Count ) {
             _elemento.sValore = _comboChoice.SelectedIndex.ToString() ;
         }
         else {
             _elemento.sValore = null ;
         }
         // For datidivorzio, the value "0" sets the parent's divorce kind to GIUDIZIALE, and any
         // other value, null included, sets it to CONGIUNTO.
         if( _elemento._sNome.EqualsIgnoreCase( "datidivorzio" ) ) {
            if( _elemento.sValore == "0" ) {
               _elemento.padre.TipoDivorzio = Elemento.eTipoDivorzio.GIUDIZIALE ;
            }
            else {
               _elemento.padre.TipoDivorzio = Elemento.eTipoDivorzio.CONGIUNTO ;
            }
         }
         
         // With more than two goods options in this document, every option matching TipoBene is
         // built: BeneMobile for MOBILE, and both BeneImmobile and BeneImmobileTavolare for
         // IMMOBILE, so IMMOBILE can add two children.
         if( guida.documento.name == "IscrizioneRuoloPignoramento" &&
             _elemento.sNome == "Beni" &&
             _elemento.lista.Count > 2 ) {

            for( int i = 0; i <= _elemento.lista.Count - 1; i++ ) {
               Elemento elemento = ( Elemento )_elemento.lista[i] ;

               if( ( elemento.sNome.ToLower() == "benemobile" && this.TipoBene == eTipoBene.MOBILE ) ||
                   ( ( elemento.sNome.ToLower() == "beneimmobile" ||
                       elemento.sNome.ToLower() == "beneimmobiletavolare" ) &&
                     this.TipoBene == eTipoBene.IMMOBILE ) ) {

                  // The position starts from the guide's root node count. It grows by one for each
                  // used sequence before this element in the parent's list that is not made only
                  // of fixed one-liners or fixed subsequences.
                  Int32 nPosizione = GetPosizioneIniziale( guida ) ;

                  // cerco il node nella struttura dati per determinare la posizione corretta
                  foreach( Elemento e in _parent._elemento.lista ) {
                     if( e == _elemento ) {
                        break ;
                     }
                     if( e.nTipo == Elemento.Tipo.SEQUENCE &&
                         e.nStato == Elemento.Stato.USATO &&
                         !e.haSoloOnelinersInNumeroFisso() &&
                         !e.haSoloSottosequenzeInNumeroFisso() ) {
                        nPosizione++ ;
                     }
                  }

                  Controllo controllo = Controllo.crea( elemento , _parent._nodo.Nodes , nPosizione , _parent , guida ) ;
                  // Both panels grow by the child's height, while the control's own height follows
                  // only when it is enabled.
                  this._pnDisabilitabile.Height += controllo.Height ;
                  this._elementi.Height += controllo.Height ;
                  if( this._bAbilitato ) {
                     this.Height = this._pnDisabilitabile.Height ;
                  }
                  this._elementi.Controls.Add( controllo ) ;

                  if( this.Parent != null ) {
                     // The growth is measured from the height before the change, e.g. an old
                     // height of 22 and a panel now 122 high give 100. That amount is added to the
                     // WinForms parent, to the parent sequence's panel and to the parent sequence.
                     Int32 incr = this._pnDisabilitabile.Height - hOld ;
                     this.Parent.Height                 += incr ;
                     this._parent._pnDisabilitabile.Height += incr ;
                     this._parent.Height                += incr ;
                     this.Parent.ResumeLayout() ;
                  }

                  validitaFiglioCambiata() ;
                  oldSelection = ( string )_comboChoice.SelectedItem ;
               }
            }
         }
         else {
             SequenceToplevel parent = _parent ;
             ImportoContributoUnificato Importo = ( ImportoContributoUnificato )parent.getControllo( "Importo" ) ;
             // An Importo control that is present but not flagged for payment details ends the
             // handler before any child is built.
             if ( Importo != null && !Importo.isEstremiPagamento ) {
                 if( this.Parent != null ) {
                    this.Parent.ResumeLayout() ;
                 }
                 return;
             }

            // The selected index picks the element directly, relying on items matching the lista
            // order. The element's description, if any, becomes the combo tooltip.
            Elemento elementoScelto = (Elemento)_elemento.lista[_comboChoice.SelectedIndex] ;
            if ( elementoScelto.sDescrizione != null ) {
                _tooltipChoice.SetToolTip( _comboChoice , elementoScelto.sDescrizione ) ;
            }

            // E.g. with 3 root nodes and two qualifying sequences before this element, the new
            // node goes to position 5.
            Int32 nPosizione = GetPosizioneIniziale( guida ) ;

            // cerco il node nella struttura dati per determinare la posizione corretta
            foreach( Elemento e in _parent._elemento.lista ) {
               if( e == _elemento ) {
                  break ;
               }
               if( e.nTipo == Elemento.Tipo.SEQUENCE &&
                   e.nStato == Elemento.Stato.USATO &&
                   !e.haSoloOnelinersInNumeroFisso() &&
                   !e.haSoloSottosequenzeInNumeroFisso() ) {
                  nPosizione++ ;
               }
            }

            Controllo controllo = Controllo.crea( elementoScelto , _parent._nodo.Nodes , nPosizione , _parent , guida ) ;
            this._pnDisabilitabile.Height += controllo.Height ;
            this._elementi.Height += controllo.Height ;
            if( this._bAbilitato ) {
               this.Height = this._pnDisabilitabile.Height ;
            }
            // Add sub-label in delega/mandato field 
            if ( elementoScelto._sNome == "IstanzaRichiestaEsecutorietaExArt647" ) {
               // The third child of the new control gets a reference caption, but only when it is
               // a Label, so controls with other layouts are left untouched.
               if ( controllo.Controls.Count > 2 && controllo.Controls[2] is Label ) {
                  (controllo.Controls[2]as Label).Text = "Riferimento Parte";
               }
            } else if ( elementoScelto._sNome == "depositoIstanza41TUB" || elementoScelto._sNome == "depositoRinunciaEsecuzione" || elementoScelto._sNome == "depositoRinunciaMandato" ) {
                if ( controllo.Controls.Count > 2 && controllo.Controls[2] is Label ) {
                    (controllo.Controls[2] as Label).Text = "Riferimento Soggetto";
                }
            }

            this._elementi.Controls.Add( controllo ) ;

            if( this.Parent != null ) {
               Int32 incr = this._pnDisabilitabile.Height - hOld ;
               this.Parent.Height                 += incr ;
               this._parent._pnDisabilitabile.Height += incr ;
               this._parent.Height                += incr ;

               this.Parent.ResumeLayout() ;
            }
            // Aggiungo Partecipante altro se non è già presente
            if( guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni" &&
               _elemento.sNome == "EstensioneDatiRito" && elementoScelto != null ) {
               // In this category, choosing pressoTerzo adds the other participant. Any other
               // choice removes it if it is not filled in, except in
               // IscrizioneRuoloPignoramentoTerzo.
               if( elementoScelto.sNome.EqualsIgnoreCase( "pressoTerzo" ) ) {
                  AggiungiPartecipanteAltroSeNonPresente() ;
               }
               else if( guida.documento.name != "IscrizioneRuoloPignoramentoTerzo" )
                  EliminaPartecipanteAltroSeNonCompilato() ;
            }
            validitaFiglioCambiata( ) ;
            // The chosen item text becomes the previous choice for the next change. Lottomatica is
            // rewritten so that later lookups by this text use the LottoMatica spelling.
            oldSelection = ( string )_comboChoice.SelectedItem ;
            if( oldSelection == "Lottomatica" ) {
               oldSelection = "LottoMatica";
            }
         }
      }

      protected internal override void ImpostaModalitaVisualizzazione() {
         // In read-only mode the toolbar and the combo are disabled; otherwise nothing is changed.
         if( guida.Dati.ModalitàSolaLettura ) {
            _toolbar.Enabled = false ;
            _comboChoice.Enabled = false ;
         }
      }

      // STATICI
      public static Int32 GetPosizioneIniziale( GuidaAdAlbero guidaAlberoRef ) {
         // The number of root nodes in the guide's tree, which is the base for the child node
         // positions computed above.
         return guidaAlberoRef._albero.Nodes.Count ;
      }

      // CLASSI
      private enum eTipoBene {
         /// <summary>
         /// The first member, so it is also the starting value of TipoBene.
         /// </summary>
         IMMOBILE , 
         MOBILE
      } ;
   }
}
