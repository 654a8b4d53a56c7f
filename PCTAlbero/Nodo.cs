/*
 * A tree node bound to a form control, used by the guide tree to mirror sequence controls. Its
 * text and icon are recomputed from the bound sequence's element when it is created, added or
 * removed. Goods nodes show a shortened description or referenced good, other nodes show a short
 * content note, and party labels are swapped when the document asks for it. The icon index is a
 * base for the element kind plus an offset for add and delete options, one lower when the content
 * is valid. On add, a node without a parent is placed among its parent sequence's nodes at a
 * position counted from used sequences.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities;
using PCTLib;

namespace PCTAlbero
{
   public class Nodo : TreeNode
   {
      /// <summary>
      /// impostaTestoAndIcona and aggiunto cast this to SequenceToplevel, so only nodes built on
      /// such a control may reach them.
      /// </summary>
      internal Control _controllo ;

      /// <summary>
      /// The text starts from the control's label and is then replaced by impostaTestoAndIcona. The
      /// node's Name is the resulting text without spaces.
      /// </summary>
      public Nodo( SequenceToplevel controllo ) : base( controllo._lbNome.Text ) {
         this._controllo = controllo ;

         impostaTestoAndIcona( ) ;
         this.Name = Text.Replace( " " , "" ) ;
      }
      public Nodo( Control controllo, Int32 nPasso ) : base( controllo.Name ) {
         // Step nodes use image 2·nPasso+1 in both states, e.g. step 2 uses image 5. Their text
         // and Name come from the control's Name.
         this.ImageIndex = nPasso * 2 + 1 ;
         this.SelectedImageIndex = this.ImageIndex ;
         this._controllo = controllo ;

         this.Name = Text.Replace( " " , "" ) ;
      }

      internal void aggiunto( ) {
         impostaTestoAndIcona( ) ;

         // Only a node not yet in the tree is placed. The position counts used, non-fixed
         // sequences before the first element with the same name. With no such element the node is
         // appended; otherwise it is inserted at that count, e.g. after two counted sequences it
         // becomes the third child.
         if( this.Parent == null ) {
            SequenceToplevel controllo = ( SequenceToplevel )_controllo ;
            SequenceToplevel parent = controllo._parent ;         
            Int32 nPosizione = 0 ;
            Boolean insertOnEnd = false ;
            // cerco il node nella struttura dati per determinare la posizione corretta
            foreach( Elemento e in parent._elemento.lista ) {
               if( e.sNome == controllo._elemento.sNome ) {
                  insertOnEnd = true ;
                  break ;
               }
               if( e.nTipo == Elemento.Tipo.SEQUENCE &&
                   e.nStato == Elemento.Stato.USATO &&
                   !e.haSoloOnelinersInNumeroFisso() &&
                   !e.haSoloSottosequenzeInNumeroFisso() ) {
                  nPosizione ++ ;
               }
            }

            if( !insertOnEnd ) {
               parent._nodo.Nodes.Add( this ) ;
            }
            else {
               parent._nodo.Nodes.Insert( nPosizione , this ) ;
            }
            // The node is scrolled into view and its whole subtree is expanded.
            this.EnsureVisible( ) ;
            this.ExpandAll( ) ;
         }
      }
      internal void eliminato( ) {
         impostaTestoAndIcona( ) ;

         // A root-level node has no Parent, so it is not removed here.
         if( this.Parent != null ) {
            this.Parent.Nodes.Remove( this ) ;
         }
      }

      private String getNomeBeneFromRef( String riferimento ) {
         // Looks up the good's name for a reference in the shared list. An unknown reference gives
         // an empty string, and the caller then shows the element name alone.
         if( PCTLib.Comuni.listaBeni.ContainsKey( riferimento ) )
            return PCTLib.Comuni.listaBeni[ riferimento ] ;
         else
            return "" ;
      }

      /// <summary>
      /// Longest description kept in a node text before it is shortened.
      /// </summary>
      private const Int32 MAXLENGTH_DescrizioneNodo = 40 ;

      private string AbbreviaTestoNodo( string testo ) {
         // Texts longer than 40 characters keep the first 40, trimmed, plus "...", e.g. 55
         // characters become at most 43.
         if( testo.Length > MAXLENGTH_DescrizioneNodo ) {
            return ( testo.Substring( 0 , MAXLENGTH_DescrizioneNodo ).Trim() + "..." ) ;
         } else
            return testo ;
      }

      public void impostaTestoAndIcona() {
         SequenceToplevel container = ( SequenceToplevel ) this._controllo ;
         Int32 nIcona ;
         // A benePignorato node shows the good named by its first attribute in brackets. If that
         // attribute has no value, the node falls through to the generic text.
         if( container._elemento != null && container._elemento.sNome.ToLower() == "benepignorato" && ((Elemento)container._elemento.attributi[0]).sValore != null ) {
                String NomeBene = getNomeBeneFromRef( ((Elemento)container._elemento.attributi[0]).sValore ) ;
                if( NomeBene == "" ) {
                    Text = PCTLib.Comuni.beautify( container._elemento.sNome ) ;
                }
                else {
                    NomeBene = AbbreviaTestoNodo( NomeBene ) ;
                    Text = PCTLib.Comuni.beautify( container._elemento.sNome ) + " (" + PCTLib.Comuni.beautify( NomeBene ) + ")" ;
                }
            }
            else
            {
                // Goods nodes show their first non-empty descrizione child, shortened, and show
                // the name alone when there is none.
                if( container._elemento != null && ( container._elemento.sNome.ToLower() == "benemobile" || container._elemento.sNome.ToLower() == "beneimmobile" || container._elemento.sNome.ToLower() == "beneimmobiletavolare" ) ){
                String Descrizione = "" ;
                foreach( Elemento elem in container._elemento.lista ) {
                    if( elem.sNome.ToLower() == "descrizione" && !String.IsNullOrEmpty( elem.sValore ) ) {
                        Descrizione = elem.sValore ;
                        break ;
                    }
                }
                if( Descrizione == "" ) {
                    Text = PCTLib.Comuni.beautify( container._elemento.sNome ) ;
                }
                else {
                    Descrizione = AbbreviaTestoNodo( Descrizione ) ;
                    Text = PCTLib.Comuni.beautify( container._elemento.sNome ) + " (" + PCTLib.Comuni.beautify( Descrizione ) + ")" ;
                }
            }
            else
            {
                String sNota = container.getContenutoBreve() ;
                if( !String.IsNullOrEmpty( sNota ) ) {
                    sNota = " (" + sNota + ")" ;
                }
            
                if( container._elemento != null ) {
                    String TestoTipoNodo = PCTLib.Comuni.beautify( container._elemento.sNome ) ;
                    // When the document swaps party names, the first of PARTE, CONTROPARTE and
                    // CONTRO_PARTE that equals the label is replaced, both in the text and in the
                    // placeholder.
                    if( container.guida.documento.SostituisciParteControparteConCreditoreDebitore() ) {
                        Boolean isParte = ReplaceTextLabel( ref TestoTipoNodo , container._spholder , PCTLib.Comuni.PARTE , PCTLib.Comuni.SostituisciParteControparte( PCTLib.Comuni.PARTE ) ) ;
                        if( !isParte ) {
                            Boolean isControparte = ReplaceTextLabel( ref TestoTipoNodo , container._spholder , PCTLib.Comuni.CONTROPARTE , PCTLib.Comuni.SostituisciParteControparte( PCTLib.Comuni.CONTROPARTE ) ) ;
                            if( !isControparte ) {
                                Boolean isControParte = ReplaceTextLabel( ref TestoTipoNodo , container._spholder , PCTLib.Comuni.CONTRO_PARTE , PCTLib.Comuni.SostituisciParteControparte( PCTLib.Comuni.CONTRO_PARTE ) ) ;
                            }
                        }
                    }
                    Text = TestoTipoNodo + sNota ;
                }
            }
            
        }
        // Nodes with a parent sequence and an element get a base icon for their kind, and Parte
        // also takes the sequence icon. Other kinds get -1 and keep their current image. Nodes
        // without a parent sequence or element get ICO_2DATI.
        if( container._parent != null && container._elemento != null ) {
        switch( container._elemento.nTipo ) {
            case PCTLib.Elemento.Tipo.EMPTY:
            nIcona = GuidaAdAlbero.ICO_DSCEL ;
            break ;
            case PCTLib.Elemento.Tipo.SEQUENCE:
            case PCTLib.Elemento.Tipo.SEQUENCESPECIALE:
            nIcona = GuidaAdAlbero.ICO_DSEQU ;
            break ;
            default:
            nIcona = -1 ;
            break ;
        }
        if( nIcona == -1 && container._elemento.sNome.Equals( "Parte" , StringComparison.OrdinalIgnoreCase ) )
            nIcona = GuidaAdAlbero.ICO_DSEQU;
    }
    else
    {
        nIcona = GuidaAdAlbero.ICO_2DATI ;
    }
    if( ( nIcona != -1 ) && ( container._elemento != null ) )
    {
        Boolean aggiungibile = container._elemento.aggiungibile() ;
        Boolean eliminabile  = container._elemento.eliminabile() ;
        Boolean valido       = container._elemento.nStato == PCTLib.Elemento.Stato.USATO ;
        Boolean contenutoValidoContainer = container.valido ;

        // The offset depends on whether the element is addable, deletable or used: addable and
        // deletable, addable and used, addable only, deletable only, or none of these.
        if( aggiungibile )
        {
            if( eliminabile )
                nIcona += GuidaAdAlbero.ICO_AEM ;
            else if( valido )
                nIcona += GuidaAdAlbero.ICO_A_M ;
            else
                nIcona += GuidaAdAlbero.ICO_A__ ;
        }
        else if( eliminabile )
            nIcona += GuidaAdAlbero.ICO__EM ;
        else
            nIcona += GuidaAdAlbero.ICO___M ;


        // The root node's validity enables the guide's _btAvanti button, which requires the tree's
        // parent control to be a GuidaAdAlbero.
        if( container._parent == null && 
            this.TreeView != null && 
            this.TreeView.Parent != null )
         {
            ((GuidaAdAlbero)this.TreeView.Parent)._btAvanti.Enabled = contenutoValidoContainer ;
         }

        // A valid container uses the image one index lower than its offset icon.
        if( contenutoValidoContainer )
            nIcona-- ;
        ImageIndex = SelectedImageIndex = nIcona ;
        // The text is grey when the element is unused, normal when its content is valid, and the
        // invalid colour otherwise.
        if( !valido )
            ForeColor = SystemColors.GrayText ;
        else if( contenutoValidoContainer )
            ForeColor = SystemColors.WindowText ;
        else
            ForeColor = Comuni._coloreInvalido ;
    }
}

      private Boolean ReplaceTextLabel( ref String TestoTipoNodo , SequencePlaceholder spholder , string OldValue , string NewValue ) {
         // Only an exact, case-insensitive match is replaced. The label of a PartePlaceholder, and
         // of its sequence if any, then get the same replacement. The return value tells the
         // caller whether to stop trying the next label.
         if( TestoTipoNodo.EqualsIgnoreCase( OldValue ) ) {
            TestoTipoNodo = TestoTipoNodo.ReplaceIgnoreCase( OldValue , NewValue ) ;
            if( spholder != null && spholder is PartePlaceholder ) {
               PartePlaceholder pholder = ( spholder as PartePlaceholder ) ;
               pholder.ReplaceTextLabelNome( OldValue , NewValue , true );
               if( pholder._sequence != null ) {
                  pholder._sequence.ReplaceTextLabelNome( OldValue , NewValue , true ) ;
               }
            }
            return true ;
         }
         return false ;
      }
   }
}
