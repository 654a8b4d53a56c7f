/*
 * Extension helpers for AdvTree nodes: one sets the same tooltip on every cell of a node, the
 * other sets a node's expansion and, optionally, all its descendants'.
 */
namespace Utilities {
    using DevComponents.AdvTree;

    public static class NodeExtensions {

        public static void TooltipSet( this Node Nodo, string Tooltip ) {
            foreach ( Cell NodoCell in Nodo.Cells ) {
                NodoCell.Tooltip = Tooltip;
            }
        }

        public static void EspandiRecursively( this Node Nodo, bool Espanso, bool ApplicaRicorsivamenteAncheAiFigli ) {
            Nodo.Expanded = Espanso;

            if (ApplicaRicorsivamenteAncheAiFigli)
            {
                foreach (Node NodoFiglio in Nodo.Nodes)
                {
                    // Recursion goes depth-first, so every descendant at every level gets the same
                    // Expanded value.
                    NodoFiglio.EspandiRecursively( Espanso, ApplicaRicorsivamenteAncheAiFigli );
                }
            }    
        }

    }
}
