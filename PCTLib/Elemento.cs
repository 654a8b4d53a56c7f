/*
 * Turns a compiled XML schema into an editable tree of form nodes, writes the filled tree out as
 * XML text, and reads an existing XML document back into it. The schema must already be compiled,
 * because the code reads post-compilation properties such as ElementType, AttributeUses and
 * ContentTypeParticle. The constructor recurses through the parse methods and creates a node for
 * every element, group and attribute, each with occurrence limits, allowed values and a used or
 * placeholder state. Adding, removing and emptying go from a node to its parent, whose private
 * overloads count same-named used siblings against those limits. generaXml and leggiXml walk the
 * same tree: the first shares one namespace-to-prefix Hashtable across the whole call, and the
 * second selects each node by a positional XPath built from its ancestors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

using Utilities;
using Utilities.Codifica;

namespace PCTLib
{
    /// <summary>
    /// One node of the tree. Group nodes keep their child Elemento objects in _lista and their
    /// attributes in _attributi. ENUMERATION nodes instead keep string arrays in _lista, so code
    /// that walks children first checks the kind or whether _lista[0] is an Elemento.
    /// </summary>
    public class Elemento
    {
        /// <summary>
        /// SEGNAPOSTO keeps a node in the tree without its content: generaXml writes it only when
        /// it is nillable, and abilitato reports the node and all of its descendants as disabled.
        /// USATO makes the node part of the output.
        /// </summary>
        public enum Stato { SEGNAPOSTO, USATO };
        /// <summary>
        /// EDIT and ENUMERATION keep text in _sValore. CHOICE keeps the selected option there.
        /// SEQUENCE writes all of its children. SEQUENCESPECIALE wraps a repeatable group whose
        /// containers each hold one copy of the group items. EMPTY writes a self-closing tag.
        /// </summary>
        public enum Tipo { EMPTY, EDIT, ENUMERATION, CHOICE, SEQUENCE, SEQUENCESPECIALE };

        /// <summary>
        /// Set by parseSimpleType for each range facet, so the last range facet processed decides
        /// the value; a facet whose value parses as neither an integer nor a date leaves it null.
        /// </summary>
        public VincoloValore VincoloImmissione = null;
        public bool IsMateriaCassazione = false;
        public bool IsOggettoCassazione = false;
        public enum VincoloValoreImmesso { MinInclusivo, MinEsclusivo, MaxInclusivo, MaxEsclusivo };
        public enum VincoloValoreTipologia { Intero, Data };

        /// <summary>
        /// Passed to every child and copy this node creates, and compared with fixed names to pick
        /// special cases in naming, reading and adding.
        /// </summary>
        public string CategoriaAtto = "";
        public string DocumentName = "";
        public enum eTipoDivorzio { CONGIUNTO = 0, GIUDIZIALE = 1 };
        private eTipoDivorzio _TipoDivorzio = eTipoDivorzio.CONGIUNTO;
        public eTipoDivorzio TipoDivorzio {
            get { return _TipoDivorzio; }
            set { _TipoDivorzio = value; }
        }

        /// <summary>
        /// The default only lasts until the parse methods run; every constructor path overwrites
        /// it.
        /// </summary>
        private Tipo _nTipo = Tipo.SEQUENCE;
        /// <summary>
        /// Null only on the root; getRadice, generaXml (namespace declarations) and generaXPath use
        /// a null parent to recognise the root.
        /// </summary>
        private Elemento _padre;
        public XmlSchemaAnnotated _annotated;
        public string _sNome;
        private string _sNamespace;
        private string _sDescrizione;
        private Stato _nStato = Stato.USATO;
        private string _sTipoBase;
        private string _sDerivaDa;
        /// <summary>
        /// Lower occurrence bound, taken from the particle or from the attribute use; 0 makes the
        /// node optional.
        /// </summary>
        public uint _nMinimo;
        /// <summary>
        /// Upper bound. For elements and groups 0 means unbounded (parseParticle maps "unbounded"
        /// to 0), while for an attribute 0 means prohibited and aggiungibile refuses it.
        /// </summary>
        public uint _nMassimo;
        private bool _bNillable;
        private bool _omitNillable;
        /// <summary>
        /// For groups these are child nodes in document order. For enumerations they are string
        /// pairs {value, annotation}, or {Certificato, Nome} for the office list.
        /// </summary>
        public ArrayList _lista = new ArrayList();
        /// <summary>
        /// When it is not empty, indiceEnumeration searches this list instead of _lista.
        /// </summary>
        public List<string> _listaFiltrata = new List<string>();
        private ArrayList _attributi = new ArrayList();
        private ArrayList _vincoliKey = new ArrayList();
        private ArrayList _vincoliKeyref = new ArrayList();
        private ArrayList _vincoliUnique = new ArrayList();
        /// <summary>
        /// Set only by parseAttribute; attribute nodes are written inline as name="value" and use
        /// the public eliminabile/aggiungibile rules instead of sibling counts.
        /// </summary>
        private bool _bAttributo;
        /// <summary>
        /// True for groups the schema leaves unnamed; they write no tags, are not indented, are
        /// skipped in XPath steps, and getElemento searches inside them.
        /// </summary>
        private bool _bAnonimo;
        private string _sValore;
        private string _sValoreDefault;

        //PROPRIETA
        public bool isEnabledDisabledByClick = true; //Posso disabilitare queste Check nello stesso gruppo.
        public bool isCheckBoxCheckkabile = true; //Verifica se una CHECK è selezionabile
        public string MessaggioCheckBoxChecking = "";
        public string _materiaSelezionata = "";
        public bool _isFiglioSequenzaSpeciale = false;
        /// <summary>
        /// True for the container built by the five-argument constructor; generaXml then writes
        /// only its children, never a tag of its own.
        /// </summary>
        public bool _omitElementOnXML = false;
        public bool _forzaSequencePlaceHolder = false;
        public bool _isNewFromUser = false;
        public string _labelSequenzaSpeciale = "";
        /// <summary>
        /// Number of items in one copy of the repeatable group. leggiXml divides the XML child
        /// count by it; for example, 6 child nodes with 3 items per copy gives 2 copies.
        /// </summary>
        private int _nElementiSequenzaSpeciale;
        
        /// <summary>
        /// The group this container was built from; leggiXml uses it to build more copies of the
        /// same item set.
        /// </summary>
        public XmlSchemaGroupBase _gb;

        public string sNome
        {
            get { return _sNome; }
            set { _sNome = value; }
        }

        public string sNamespace
        {
            get { return _sNamespace; }
        }

        public string sDescrizione
        {
            get { return _sDescrizione; }
            set { _sDescrizione = value; }
        }

        public Tipo nTipo
        {
            get { return _nTipo; }
            set { _nTipo = value; }
        }

        public Stato nStato
        {
            get { return _nStato; }
            set { _nStato = value; }
        }

        public string sTipoBase
        {
            get { return _sTipoBase; }
            set { _sTipoBase = value; }
        }

        public string sDerivaDa
        {
            get { return _sDerivaDa; }
            set { _sDerivaDa = value; }
        }

        public bool nillable
        {
            get { return _bNillable; }
            set { _bNillable = value; }
        }

        public bool omitNillable
        {
            get { return _omitNillable; }
            set { _omitNillable = value; }
        }

        public ArrayList lista
        {
            get { return _lista; }
            // The setter copies into the existing ArrayList instead of replacing it, so other
            // holders of that list see the new content. The value must be a different list,
            // because clearing first would empty it.
            set
            {
                _lista.Clear();
                lista.AddRange(value);
            }
        }

        public ArrayList attributi
        {
            get { return _attributi; }
        }

        public ArrayList vincoliKey
        {
            get { return _vincoliKey; }
        }

        public ArrayList vincoliKeyref
        {
            get { return _vincoliKeyref; }
        }

        public ArrayList vincoliUnique
        {
            get { return _vincoliUnique; }
        }

        public Elemento padre
        {
            get { return _padre; }
        }

        public string sValore
        {
            get { return _sValore; }
            set { _sValore = value; }
        }

        public string sValoreDefault
        {
            get { return _sValoreDefault; }
            set { _sValoreDefault = value; }
        }

        public bool bAnonimo
        {
            get { return _bAnonimo; }
        }

        public bool bAttributo
        {
            get { return _bAttributo; }
        }

        //COSTRUTTORI

        /// <summary>
        /// Crea il contenitore di una sequenza speciale (elementi ripetibili come gruppo)
        /// </summary>
        public Elemento(Elemento padre, XmlSchemaAnnotated annotated, uint maxOccurs, string strCategoria, string strDocumentName)
        {
            CategoriaAtto = strCategoria;
            DocumentName = strDocumentName;
            _padre = padre;
            _annotated = annotated;
            estraiDescrizione(annotated);
            // As elsewhere, 0 here means unbounded: parseGroupBase passes 0 for "unbounded".
            _nMassimo = maxOccurs;
            _nMinimo = 1;
            _nStato = Stato.USATO;
            _nTipo = Tipo.SEQUENCE;
            // Fixed placeholder name; because of _omitElementOnXML it never appears as a tag.
            _sNome = "Aggiungi /RimuoviElemento";
            _omitElementOnXML = true;
            // The cast needs a group; both callers pass the XmlSchemaGroupBase being expanded.
            _gb = (XmlSchemaGroupBase)annotated;
        }

        public Elemento(Elemento padre, XmlSchemaAnnotated annotated, string Categoria, string strDocumentName, bool isFiglioSequenzaSpeciale = false, bool isNewFromUser = false)
        {
            CategoriaAtto = Categoria;
            DocumentName = strDocumentName;
            _isFiglioSequenzaSpeciale = isFiglioSequenzaSpeciale;
            _isNewFromUser = isNewFromUser;
            _materiaSelezionata = "";
            _padre = padre;
            _annotated = annotated;
            estraiDescrizione(annotated);
            // Particles get their occurrence bounds first. Attributes are not particles, so
            // parseAttribute sets their bounds from the use instead.
            if (annotated is XmlSchemaParticle)
                parseParticle((XmlSchemaParticle)annotated);
            // XmlSchemaAny becomes a bare EDIT node built from an empty XmlSchemaElement; its name
            // is empty rather than null, so it is not treated as anonymous. Any other schema
            // object kind throws.
            if (annotated is XmlSchemaElement)
                parseElement((XmlSchemaElement)annotated);
            else if (annotated is XmlSchemaGroupBase)
                parseGroupBase((XmlSchemaGroupBase)annotated);
            else if (annotated is XmlSchemaAttribute)
                parseAttribute((XmlSchemaAttribute)annotated);
            else if (annotated is XmlSchemaAny)
                parseElement(new XmlSchemaElement());
            else
                throw new Exception("Tipo di annotated non gestito.");

            // The node is not yet in the parent's list, so for the first copy of an optional
            // element the parent counts 0 used siblings: 0 > 0 is false, and the node starts as a
            // placeholder. A copy made by aggiungi next to a used original counts 1 > 0 and starts
            // used. An optional attribute starts used, because its own eliminabile sees the
            // default USATO state with minimum 0. A node with a null parent reaches this line only
            // safely when its minimum is at least 1 and it is not nillable.
            if ((_nMinimo == 0 || _bNillable) && !_padre.eliminabile(this))
                _nStato = Stato.SEGNAPOSTO;
            else
                _nStato = Stato.USATO;

            // Only unnamed groups reach this point, since parseElement and parseAttribute always
            // set a name.
            if (_sNome == null)
            {
                _bAnonimo = true;
                switch (nTipo)
                {
                    case Tipo.CHOICE:
                        // A choice between delega and revoca turns both options into EMPTY nodes,
                        // so the chosen one is written as a bare self-closing tag.
                        if (_lista != null && lista.Count == 2 && ((Elemento)_lista[0]).sNome == "delega" && ((Elemento)_lista[1]).sNome == "revoca")
                        {
                            Elemento eDelega = (Elemento)_lista[0];
                            Elemento eRevoca = (Elemento)_lista[1];
                            eDelega._nTipo = Tipo.EMPTY;
                            eRevoca._nTipo = Tipo.EMPTY;
                            _sNome = "SceltaAttoDelega";
                        }
                        else if (_lista != null && lista.Count == 2 && ((Elemento)_lista[0]).sNome.ToLower() == "accatastamentiurbani")
                            _sNome = "Accatastamenti";
                        else if (_lista != null && lista.Count == 2 && ((Elemento)_lista[0]).sNome.ToLower() == "altri dati" && ((Elemento)_lista[1]).sNome.ToLower() == "superficie")
                            _sNome = "Altre Specifiche Catastali";
                        else
                            _sNome = "Scelta";
                        break;
                    case Tipo.SEQUENCE:
                        // The shape of five children and the act category decide the fixed name
                        // given to an unnamed sequence.
                        if (CategoriaAtto.ToLower() == "Introduttivi-siecic-esecuzioni".ToLower() && lista.Count == 5)
                            _sNome = "AccatastamentiUrbani";
                        else if ((CategoriaAtto.ToLower() == "Del-siecic-esecuzioni".ToLower() || CategoriaAtto.ToLower() == "Prof-siecic-esecuzioni".ToLower()) && lista.Count == 5)
                            _sNome = "Urbani";
                        else
                            _sNome = "Altri dati";
                        break;
                    case Tipo.SEQUENCESPECIALE:
                        _sNome = "Aggiungi /RimuoviElemento";
                        break;
                    default:
                        throw new Exception("Elemento senza nome non gestito");
                }
                // The name gets a suffix only when the parent already holds at least two siblings
                // of the same kind, named or not. For example, with two SEQUENCE siblings already
                // present, a third anonymous sequence is named "Altri dati2", using the parent
                // list count of 2.
                if (_padre != null)
                {
                    int nStessoTipo = 0;
                    foreach (Elemento fratello in _padre.lista)
                        if (fratello.nTipo == nTipo)
                            nStessoTipo++;
                    if (nStessoTipo > 1)
                        _sNome = _sNome + _padre.lista.Count;
                }
            }
            // Overrides the schema description for one specific document and node name.
            if (DocumentName == "SostituzioneCreditore" && sNome != null && sNome == "Partecipanti")
                sDescrizione = "Nuovo creditore";
        }

        //METODI PUBBLICI
        public bool eliminabile()
        {
            // An attribute can be removed only when it is used and optional. An element asks its
            // parent, which compares the count of used same-named siblings with the minimum.
            if (_bAttributo) return (_nStato == Stato.USATO && _nMinimo == 0);
            else return (_padre != null && _padre.eliminabile(this));
        }

        /// <summary>
        /// Example: 0..1 gives true, 1..1 that is not nillable gives false, and anything with a
        /// maximum above 1 or unbounded (0) gives false. The name "sub" is always allowed.
        /// </summary>
        public bool spuntabile()
        {
            //Posso sbarrare un elemento solo s eha minimo nullo o è nillable
            if (_sNome == "sub") return true;
            else return (!((_nMinimo > 0) && (!_bNillable)) && (_nMassimo == 1));
        }

        public bool obbligatorio()
        {
            return (_nMinimo >= 1);
        }

        /// <summary>
        /// An attribute can be added back only from the placeholder state and only when it is not
        /// prohibited. An element asks its parent to compare used copies with the maximum.
        /// </summary>
        public bool aggiungibile()
        {
            //Se è un attributo
            if (_bAttributo)
                return (_nStato == Stato.SEGNAPOSTO) && (_nMassimo != 0);
            else
            {
                if (_padre == null)
                    return false;
                else
                    return _padre.aggiungibile(this);
            }
        }

        /// <summary>
        /// The root has no parent, so it can never be removed or copied; aggiungi then returns
        /// null.
        /// </summary>
        public bool elimina()
        {
            return (_padre != null && _padre.elimina(this));
        }

        public Elemento aggiungi()
        {
            Elemento anuovo = null;
            if (_padre != null)
                anuovo = _padre.aggiungi(this);
            return anuovo;
        }

        public Elemento getRadice()
        {
            Elemento r = this;
            while (r._padre != null)
                r = r._padre;
            return r;
        }

        /// <summary>
        /// Looks only at direct children and only for SEQUENCE and CHOICE nodes, so the string
        /// arrays of enumerations are never cast. Unlike getElemento, case is ignored by default.
        /// </summary>
        public List<Elemento> getElementi(string sNome, bool IngoreCase = true)
        {
            List<Elemento> Lista = new List<Elemento>();

            if (_lista != null)
            {
                if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE)
                    foreach (Elemento e in _lista)
                        if ((IngoreCase && e._sNome.EqualsIgnoreCase(sNome))
                            || (!IngoreCase && e._sNome.Equals(sNome)))
                            Lista.Add(e);
            }
            return Lista;
        }

        //Ottiene il primo elemento trovato con un determinato nome
        public Elemento getElemento(string DaCercare, bool IgnoreCase = false)
        {
            Elemento r = null;

            if (_lista != null)
            {
                if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE)
                    foreach (Elemento e in _lista)
                    {
                        // The result of an anonymous subtree replaces r, and the loop stops at the
                        // first non-null result, so list order decides which match wins.
                        if ((IgnoreCase && e._sNome.EqualsIgnoreCase(DaCercare)) || (!IgnoreCase && e._sNome == DaCercare))
                            r = e;
                        else if (e._bAnonimo)
                            r = e.getElemento(DaCercare, IgnoreCase);
                        if (r != null) break;
                    }
            }
            return r;
        }

        /// <summary>
        /// Searches depth-first in list order, below this node only and never this node itself. A
        /// name match with a blank value under OnlyIfHasValue is not returned, but its subtree is
        /// still searched.
        /// </summary>
        public Elemento getElementoRec(string DaCercare, bool IgnoreCase = false, bool OnlyIfHasValue = false)
        {
            Elemento r = null;

            // Checking the first item keeps enumeration lists of string arrays out of the foreach
            // cast.
            if (_lista.Count > 0 && _lista[0] is Elemento)
            {
                foreach (Elemento e in _lista)
                {
                    if (((!IgnoreCase && e._sNome == DaCercare) || (IgnoreCase && e._sNome.EqualsIgnoreCase(DaCercare)))
                        && (!OnlyIfHasValue || !String.IsNullOrWhiteSpace(e.sValore)))
                        r = e;
                    else
                        r = e.getElementoRec(DaCercare, IgnoreCase, OnlyIfHasValue);
                    if (r != null) break;
                }
            }
            return r;
        }

        //Ottiene il primo attributo trovato con un determinato nome
        public Elemento getAttributo(string DaCercare, bool IgnoreCase = false)
        {
            // Searches this node's direct attributes only; nested attributes need getAttributoRec.
            if (_attributi.Count > 0 && _attributi[0] is Elemento)
                foreach (Elemento e in _attributi)
                {
                    if ((!IgnoreCase && e._sNome.Equals(DaCercare)) || (IgnoreCase && e._sNome.EqualsIgnoreCase(DaCercare)))
                        return e;
                }
            return null;
        }

        public Elemento getAttributoRec(string sNome, bool IgnoreCase = false, bool OnlyIfHasValue = false)
        {
            // Checks this node's own attributes first, then each child's subtree in list order,
            // and returns the first match.
            if (_attributi.Count > 0 && _attributi[0] is Elemento)
            {
                foreach (Elemento e in _attributi)
                {
                    if (((IgnoreCase && e._sNome.EqualsIgnoreCase(sNome)) || (!IgnoreCase && e._sNome == sNome))
                        && (!OnlyIfHasValue || !String.IsNullOrWhiteSpace(e.sValore)))
                        return e;
                }
            }

            if (_lista.Count > 0 && _lista[0] is Elemento)
                foreach (Elemento e in _lista)
                {
                    Elemento r = e.getAttributoRec(sNome, IgnoreCase, OnlyIfHasValue);
                    if (r != null)
                        return r;
                }

            return null;
        }

        public bool isRiferimento()
        {
            Elemento Radice = getRadice();
            // Keyref constraints are stored on the element that declares them, so only those
            // declared on the root are consulted.
            Vincolo V = Radice.getVincoloRiferimento(this);
            return (V != null);
        }

        public static void RimuoviElementoRicorsivamente(Elemento Radice, string NomeElemento)
        {
            int i = 0, k;
            // Each pass removes one node, and at most 100 passes run.
            while (i < 100)
            {
                // getElementoRec returns the first match in its parent's list order, so the scan
                // below removes that same node from its parent.
                Elemento eDaTogliere = Radice.getElementoRec(NomeElemento, true);
                // Stops when no match remains; the root itself is never returned by
                // getElementoRec.
                if (eDaTogliere == null || eDaTogliere.padre == null) break;
                i++;
                for (k = 0; k < eDaTogliere.padre.lista.Count; k++)
                    if (eDaTogliere.padre.lista[k] is Elemento)
                    {
                        if (((Elemento)eDaTogliere.padre.lista[k]).sNome.EqualsIgnoreCase(NomeElemento))
                        {
                            eDaTogliere.padre.lista.RemoveAt(k);
                            break;
                        }
                    }
            }
        }

        /// <summary>
        /// True only for a sequence whose children are all sequences with a bounded count that is
        /// either optional or fixed. For example, 2..2 passes, while 1..3 or an unbounded maximum
        /// fails. A sequence with no children gives true.
        /// </summary>
        public bool haSoloSottosequenzeInNumeroFisso()
        {
            bool bRes = false;
            if (_nTipo == Tipo.SEQUENCE)
            {
                bRes = true;
                foreach (Elemento el in _lista)
                {
                    if (el._nTipo != Tipo.SEQUENCE) return false;
                    if (el._nMassimo == 0 || ((el._nMinimo != 0) && (el._nMinimo != el._nMassimo))) return false;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Verifica se la serie di fratelli che discendono da c' sono tutti a spiazzo singolo, non devono venir creati tramite ciclo su lista perche no ci sono container (labelout) che verrebbero appiccicati uno sopra l'altro o troppo vicini
        /// </summary>
        public bool haSoloOnelinersInNumeroFisso()
        {
            // bRes starts true for groups and each child can only turn it false, or a nested
            // choice can decide it. Because the loop stops as soon as it is false, a later child
            // can never set it back.
            bool bRes = false;
            if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE)
            {
                bRes = true;
                foreach (Elemento el in _lista)
                {
                    // A nested sequence fails. A nested choice is checked recursively. An
                    // enumeration with 5 to 20 values fails, while one with at most 4 or more than
                    // 20 values is still accepted.
                    if (el._nTipo == Tipo.SEQUENCE)
                        bRes = false;
                    else if (el._nTipo == Tipo.CHOICE)
                        bRes = el.haSoloOnelinersInNumeroFisso();
                    else if (el._nTipo == Tipo.ENUMERATION && el.lista.Count > 4 && el.lista.Count <= 20)
                        bRes = false;

                    // A child passes only with a bounded maximum and either 0..1 with no
                    // attributes, exactly 1..1, or a fixed count where min equals max. For
                    // example, 2..2 passes, 1..3 fails, and 0..1 with an attribute fails.
                    if (el._nMassimo == 0 || (!((el._nMinimo == 0 && el._nMassimo == 1 && el.attributi.Count == 0) ||
                           (el._nMinimo == 1 && el._nMassimo == 1)) &&
                                              el._nMinimo != el._nMassimo)) bRes = false;
                    if (!bRes) break;
                }
            }
            return bRes;
        }

        /// <summary>
        /// True only for a sequence whose children are all EMPTY nodes, including a sequence with
        /// no children.
        /// </summary>
        public bool haSoloEmpty()
        {
            bool bRes = false;
            if (_nTipo == Tipo.SEQUENCE)
            {
                bRes = true;
                foreach (Elemento el in _lista)
                {
                    if (el._nTipo != Tipo.EMPTY) bRes = false;
                    if (!bRes) break;
                }
            }
            return bRes;
        }

        public bool abilitato()
        {
            string ss = _sNome;
            bool bRes = true;
            Elemento c = this;
            // Walks from this node up to the root; the node is disabled if it or any ancestor is a
            // placeholder.
            while (c != null && bRes)
            {
                if (c.nStato == Stato.SEGNAPOSTO)
                {
                    bRes = false;
                    break;
                }
                c = c._padre;
            }
            return bRes;
        }

        /// <summary>
        /// Returns this node's XML text, built recursively. hashXml maps namespace to prefix and
        /// grows as tags are opened. xsiSchemaLocation is written verbatim on the root tag.
        /// categoria and nomeAtto select one extra namespace declaration.
        /// </summary>
        public string generaXml(Hashtable hashXml, string xsiSchemaLocation, string categoria, string nomeAtto)
        {
            StringBuilder sb = new StringBuilder();

            //Oltre a gestire l'omissione per elementi atipici, devo valutare un omissione condizionale. Es: Se SEQUENCESPECIALE non ha figli non chiudere n tag
            if (!_omitElementOnXML)
            {
                // A placeholder that is not nillable writes nothing at all. A nillable placeholder
                // falls through to the nil form below.
                if (_nStato == Stato.USATO || _bNillable)
                {
                    if (_bAttributo)
                    {
                        // A boolean attribute with no value is written as "false", and the node
                        // keeps that value afterwards.
                        if (_sValore == null && this._sTipoBase == "boolean")
                            this._sValore = "false";
                        // SecurityElement.Escape replaces the five XML special characters, so any
                        // text can go into the quoted value.
                        sb.Append(" " + _sNome + "=\"" + SecurityElement.Escape(_sValore) + "\"");
                    }
                    else if (_nStato == Stato.USATO)
                    {
                        string Tmp2 = "";
                        // Children are written before this node's own tag is opened. As a result,
                        // by the time the root writes its xmlns declarations, every namespace used
                        // below is already in hashXml.
                        if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.SEQUENCESPECIALE)
                        {
                            foreach (Elemento child in _lista)
                                Tmp2 += child.generaXml(hashXml, xsiSchemaLocation, categoria, nomeAtto);
                            // Anonymous groups write no tags, so their children are not indented
                            // here; the enclosing named element indents them once.
                            if (!this._bAnonimo)
                                Tmp2 = identaXml(Tmp2);
                        }
                        else if (_nTipo == Tipo.CHOICE)
                        {
                            if (_sValore != null)
                            {
                                try
                                {
                                    // For a choice, _sValore normally holds the index of the
                                    // selected option, or in one case the option's local name.
                                    // If the index is out of range, the catch leaves the choice
                                    // with no content, but its tags are still written.
                                    int indiceScelta;
                                    // int.TryParse decides the form: a numeric value is an index
                                    // into _lista, any other value is compared with the option
                                    // names. Only the option whose name matches is written.
                                    string indexElement = int.TryParse(_sValore, out indiceScelta) ? ((Elemento)_lista[indiceScelta])._sNome : _sValore;
                                    foreach (Elemento child in _lista)
                                        if (indexElement == child._sNome)
                                            Tmp2 += child.generaXml(hashXml, xsiSchemaLocation, categoria, nomeAtto);
                                }
                                catch
                                {
                                }
                            }
                            if (!this._bAnonimo)
                                Tmp2 = identaXml(Tmp2);
                        }
                        // Anonymous groups contribute only their children's text: no tag, no
                        // attributes and no closing tag.
                        if (!_bAnonimo)
                        {
                            //Inseriamo tutti gli attributi dei div correnti passandogli allora true, come warning copiare esattamente la sovrastruttura qui sotto
                            sb.Append(apriTag(hashXml));
                            // Namespace declarations and the schema location go only on the root
                            // tag.
                            if (_padre == null)
                            {
                                //AGGIORNAMENTO SERVIZI
                                if (categoria == "Introduttivi-siecic-concorsuali" &&
                                    nomeAtto.EqualsIgnoreCase("IscrizioneRuoloPrefallimentare"))
                                {
                                    string nameSpace1 = "http://schemi.processotelematico.giustizia.it/siecic/tipibase";

                                    // Declares this namespace on the root even when no node uses
                                    // it. The prefix follows the same numbering as apriTag: with 3
                                    // entries already present, the new one gets "N2".
                                    if (!hashXml.ContainsKey(nameSpace1))
                                        hashXml.Add(nameSpace1, "N" + (hashXml.Count - 1).ToString());
                                }
                                // An entry with an empty prefix is declared as the default
                                // namespace (plain xmlns=).
                                foreach (DictionaryEntry de in hashXml)
                                    sb.Append(" xmlns" + (((string)de.Value != "") ? (":" + (string)de.Value) : "") + "=\"" + de.Key + "\"");
                                sb.Append(xsiSchemaLocation);
                            }
                            // Attributes are written after the declarations and before the tag is
                            // closed, each as " name=\"value\"".
                            foreach (Elemento Attributo in _attributi)
                                sb.Append(Attributo.generaXml(hashXml, xsiSchemaLocation, categoria, nomeAtto));
                            // EMPTY closes itself here, which is why no closing tag is added for
                            // it further down. Groups put their children on new lines, while leaf
                            // tags keep their value on the same line.
                            if (_nTipo == Tipo.EMPTY)
                                sb.Append("/>\n");
                            else if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE)
                                sb.Append(">\n");
                            else
                                sb.Append(">");
                        }
                        sb.Append(Tmp2);
                        // Only leaf kinds have text content; a null value appends nothing.
                        if (_nTipo == Tipo.EDIT || _nTipo == Tipo.ENUMERATION)
                            sb.Append(sValore == null ? null : SecurityElement.Escape(sValore));
                        if (!this._bAnonimo && this._nTipo != Tipo.EMPTY)
                            sb.Append(chiudiTag(hashXml) + "\n");
                    }
                    //Else prima era controllo su bnillable solo ora anche omissionale
                    else
                    {
                        // Nillable placeholder: chiudiTag returns "/>" in this state, giving
                        // <p:name xsi:nil="true"/>, or <p:name/> when omitNillable is set.
                        if (omitNillable)
                            sb.Append(apriTag(hashXml) + chiudiTag(hashXml) + "\n");
                        else
                            sb.Append(apriTag(hashXml) + " xsi:nil=\"true\"" + chiudiTag(hashXml) + "\n");
                    }
                }
            }
            else
                foreach (Elemento child in _lista) //x atti notifiche se non c'è un elemento in sequenza speciale(esposto a cause/parti) vado ad estrarre i figli(cause/parti).
                    sb.Append(child.generaXml(hashXml, xsiSchemaLocation, categoria, nomeAtto));
            // The omitted container writes only its children, whatever its own state.
            return sb.ToString();
        }

        /// <summary>
        /// Fills values and states from an existing XML document, using paths built by generaXPath.
        /// Any exception ends reading of this node, and nodes already filled keep their values.
        /// </summary>
        public void leggiXml(XPathNavigator xpnav)
        {
            XPathNodeIterator xpni;
            int i;
            try
            {
                //Imposto stato e valore nodo UNA SOLA VOLTA: nei sequence dovrò tornare indietro e rifare la select xml, perchè alcuni sequence devono comportarsi come sequencespeciali. Per non riimpostarlo due vote gestisco il caso di sequenceSpeciale conde se fosse un semplice sequence
                xpni = xpnav.Select(generaXPath(false));
                if (xpni.MoveNext())
                {
                    // Moves to the first child of the matched node and looks for the option with
                    // that local name.
                    if (_nTipo == Tipo.CHOICE)
                    {
                        xpni.Current.MoveToFirstChild();
                        for (i = 0; i < _lista.Count; i++)
                        {
                            // The value is stored in the same form generaXml reads back: the
                            // option's index, or its name for the one document that uses names.
                            if (((Elemento)_lista[i])._sNome == xpni.Current.LocalName)
                            {
                                if ((this.CategoriaAtto == "Parte") && (this.DocumentName == "IstanzaGenerica") && (this._sNome == "deposito"))
                                {
                                    _sValore = xpni.Current.LocalName;
                                }
                                else
                                {
                                    _sValore = i.ToString();
                                }
                                break;
                            }
                        }
                    }
                    else if (_nTipo != Tipo.SEQUENCE && _nTipo != Tipo.SEQUENCESPECIALE)
                        _sValore = xpni.Current.Value;

                    // A nillable node with no text goes back to placeholder, so it is written
                    // again as xsi:nil.
                    if (_bNillable && (string.IsNullOrEmpty(_sValore))) _nStato = Stato.SEGNAPOSTO;
                    else if (!(padre != null && this.DocumentName == "IscrizioneRuoloPignoramento" && this.padre.sNome == "dirittiReali" && this.sNome == "stima"))
                        _nStato = Stato.USATO;

                    // A non-empty value promotes a placeholder parent and grandparent to used when
                    // they are sequences, so a filled leaf inside an optional group is written
                    // out.
                    if (!String.IsNullOrEmpty(_sValore))
                    {//SOLO SE DIVERSO DA NULL ES: datiFondo/naturaAttoIntroduttivo
                        //Segnalo per tutto in alto. Quindi arriverà fino a Parte
                        if (this._padre._padre != null)
                            if ((this._padre._padre._nTipo == Tipo.SEQUENCE || this._padre._padre._nTipo == Tipo.SEQUENCESPECIALE))
                                if (this._padre._padre._nStato == Stato.SEGNAPOSTO)
                                    this._padre._padre._nStato = Stato.USATO;
                        //Segnalo per sopra. Es se sono usato devo segnalare a padre
                        if (this._padre != null)
                            if (this._padre._nTipo == Tipo.SEQUENCE || this._padre._nTipo == Tipo.SEQUENCESPECIALE)
                                if (this._padre._nStato == Stato.SEGNAPOSTO)
                                    this._padre._nStato = Stato.USATO;
                    }

                    //Considero tutti gli attributi del nodo.
                    foreach (Elemento e in _attributi)
                        e.leggiXml(xpnav);

                    //Estendo la ricerca solo se il nodo è di tipo nodo complesso
                    if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE || _nTipo == Tipo.SEQUENCESPECIALE)
                    {
                        // In a repeatable group, XML child nodes are assigned in order, item by
                        // item and copy by copy, to the containers in _lista. The first container
                        // already exists.
                        if (_nTipo == Tipo.SEQUENCESPECIALE)
                        {
                            //Denormalizzo il seq speciale
                            XPathNodeIterator xpniMassimo = xpni.Current.SelectChildren(XPathNodeType.All);
                            int iTotaleElementi = (xpni.Current.SelectChildren(XPathNodeType.All)).Count;
                            // Integer division: for example, 7 child nodes with 3 items per copy
                            // gives 2 copies, and the seventh node is not read.
                            int iElementiStessaForma = iTotaleElementi / _nElementiSequenzaSpeciale;
                            Elemento RadiceSequenceSpeciale = (Elemento)_lista[0];

                            //DENORMALIZZO
                            if (iElementiStessaForma > 1)
                            {
                                //Adesso ho tot blocchi da analizzare poichè ciascuno appartiene ad uno schema omogeneo
                                //Duplico per tutti gli altri elementi (il primo lo tengo vivo che altrimenti devo fare INSERT con valori job, meglio fare tante ADD).
                                for (i = 2; i <= iElementiStessaForma; i++)
                                {
                                    // Each extra copy is a new container built from the stored
                                    // group and filled with one new item node per group item, as
                                    // in parseGroupBase.
                                    this._lista.Add(new Elemento(this, RadiceSequenceSpeciale._gb, this._nMassimo, this.CategoriaAtto, this.DocumentName));
                                    Elemento nuovoFiglio = (Elemento)this._lista[this._lista.Count - 1];
                                    //Scorro tutti i vari elementi figli
                                    foreach (XmlSchemaObject anno in RadiceSequenceSpeciale._gb.Items)
                                    {
                                        XmlSchemaAnnotated annon = ((XmlSchemaAnnotated)anno);
                                        nuovoFiglio._lista.Add(new Elemento(nuovoFiglio, annon, RadiceSequenceSpeciale.CategoriaAtto, RadiceSequenceSpeciale.DocumentName, true));
                                    }
                                }
                            }


                            // Copy i takes the next block of child nodes. For example, with 3
                            // items per copy, copy 0 reads nodes 1 to 3 and copy 1 reads nodes 4
                            // to 6.
                            for (i = 0; i <= iElementiStessaForma - 1; i++)
                            {
                                Elemento ElementoFiglio = (Elemento)_lista[i];
                                for (int k = 0; k <= ElementoFiglio._lista.Count - 1; k++)
                                {
                                    xpniMassimo.MoveNext();
                                    Elemento COPIA3 = (Elemento)ElementoFiglio._lista[k];
                                    // An element's Value is the text of all its descendants joined
                                    // together.
                                    COPIA3._sValore = xpniMassimo.Current.Value;
                                    //Se il sequence note ha un dato valore impostato sono sicuro che è stato utilizzato
                                    if ((COPIA3._sValore != null) && (COPIA3._sValore != ""))
                                    {
                                        COPIA3._nStato = Stato.USATO;
                                        // COPIA3._padre is the copy container and its parent is
                                        // this repeatable node, so any filled item marks the whole
                                        // group as used.
                                        COPIA3._padre._padre._nStato = Stato.USATO;
                                    }
                                    if (xpniMassimo.Current.HasAttributes)
                                        foreach (Elemento Attributo in COPIA3._attributi)
                                        {
                                            // XPathNavigator.GetAttribute returns an empty string
                                            // when the attribute is missing, so missing attributes
                                            // are not marked used.
                                            Attributo.sValore = xpniMassimo.Current.GetAttribute(Attributo.sNome, "");
                                            if ((Attributo.sValore != null) && (Attributo._sValore != ""))
                                            {
                                                Attributo._nStato = Stato.USATO;
                                                COPIA3._padre._padre._nStato = Stato.USATO;
                                            }
                                        }
                                }
                            }
                        }
                        else//Se non è speciale per ogni figlio devo importare dedicata
                        {
                            // The copies a child adds while reading have read their own node
                            // already, so only the children present before are read.
                            object[] figli = _lista.ToArray();
                            // figli is a snapshot taken before reading, so copies created while
                            // reading are not visited again.
                            for (i = 0; i < figli.Length; i++)
                            {
                                Elemento ElementoFiglio = (Elemento)figli[i];
                                ElementoFiglio.leggiXml(xpnav);
                            }
                        }
                    }
                }
                //Leggi Xml diverso da SPECIALE
                Elemento eUltimo = this;
                // Each further match adds a sibling right after the previous copy. That copy's own
                // path then carries its position, for example [2], so it selects exactly the
                // matching node.
                while (xpni.MoveNext())
                {
                    // When the maximum is reached aggiungi returns null, and that match is
                    // skipped.
                    Elemento eClone = eUltimo.aggiungi();
                    if (eClone != null)
                    {
                        eClone.leggiXml(xpnav);
                        eUltimo = eClone;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets the subtree for new input: values are cleared, and removable attributes and
        /// children are removed or turned into placeholders.
        /// </summary>
        public void svuota()
        {
            //anche sequence speciale
            sValore = null;
            // Removable attributes go back to placeholder; required ones stay and only lose their
            // value.
            foreach (Elemento attributo in _attributi)
                if (attributo.eliminabile())
                    attributo.elimina();
                else
                    attributo.sValore = null;
            // Only SEQUENCE and CHOICE children are visited. The loop runs backwards because
            // elimina can take items out of lista.
            if (_nTipo == Tipo.SEQUENCE || _nTipo == Tipo.CHOICE)
                for (int i = lista.Count - 1; i >= 0; i--)
                {
                    Elemento child = (Elemento)lista[i];
                    // A removed or placeholder child is not emptied further; any other child is
                    // emptied recursively.
                    if (eliminabile(child))
                        elimina(child);
                    else
                        child.svuota();
                }
        }

        /// <summary>
        /// Returns the position of _sValore in the value list, used for selecting an entry in an
        /// enumeration.
        /// </summary>
        public int indiceEnumeration()
        {
            /*
             3.5.1 Lista Materie: non usare il filtro che vince è quello caricato finché c'è qualcosa nel testo
             Esempio: Immetto BAN + parola problematica area personale
             Però se io filtro, nell'elemento avrò coperto un filtro ma non anche l'altro filtro
             per cui se io entro a controllare il filtro di prima avrò valore non coperto.
             Quindi bisogna che io tolgo questo vincolo: tra filtro elemento e filtro
             visivo (filtro text) se sono coperti correttamente, importantissimo
             ritornare al messaggio di prima: non ci è permesso immettere un'area
             nella causa corrente, allora blocco quando: valido che l'elemento sia coperto
             dal filtro eseguito e non dal generico filtro textbox
             Utilizzo indici in lista per le coperture vecchie
             * */
            int r = 0;
            if (_listaFiltrata.Count > 0)
            {
                // With a filtered list, spaces and case are ignored: "A B" matches "ab". A blank
                // value gives -1.
                if (!String.IsNullOrWhiteSpace(_sValore))
                    foreach (string s in _listaFiltrata)
                    {
                        if (_sValore.Replace(" ", "").EqualsIgnoreCase(s.Replace(" ", ""))) break;
                        r++;
                    }
                else
                    r = -1;
            }
            else
            {
                // Compares only the first string of each pair. For example, with values A and B,
                // "b" gives 1, and "C" runs to the end, which is then reported as -1.
                foreach (string[] s in _lista)
                {
                    if (s[0].EqualsIgnoreCase(_sValore)) break;
                    r++;
                }
                if (r == _lista.Count)
                    r = -1;
            }
            return r;
        }

        public Vincolo getVincoloRiferimento(Elemento elemento)
        {
            // Builds the slash-joined names from the root down to the element, leaving out CHOICE
            // nodes. Example: root Atto, child dati, grandchild bene gives "Atto/dati/bene". This
            // string is then compared with each keyref's sPath.
            string sPath = "";
            for (Elemento e = elemento; e != null; e = e._padre)
                if (e.nTipo != Tipo.CHOICE)
                    sPath = e.sNome + (sPath.Length != 0 ? "/" + sPath : "");
            foreach (Vincolo vincolo in _vincoliKeyref)
                if (vincolo.sPath == sPath)
                    return vincolo;
            return null;
        }

        //METODI PRIVATI

        private static string soloNomeElemento(string sParte)
        {
            // Removes everything up to the first colon: "ns:bene" becomes "bene", and a name with
            // no colon is returned unchanged.
            int n = sParte.IndexOf(':');
            if (n >= 0)
                sParte = sParte.Substring(n + 1);
            return sParte;
        }

        private void estraiDescrizione(XmlSchemaAnnotated annotated)
        {
            string sDescrizione = null;
            // The loop body runs once, because the step sets xso to null.
            for (XmlSchemaObject xso = annotated; sDescrizione == null && xso != null; xso = null)
                if (xso is XmlSchemaAnnotated && ((XmlSchemaAnnotated)xso).Annotation != null)
                    foreach (XmlSchemaObject object2 in ((XmlSchemaAnnotated)xso).Annotation.Items)
                        if (object2 is XmlSchemaDocumentation)
                        {
                            // Documentation and appinfo texts are joined with newlines, using only
                            // the first markup node of each. The result stays null when there are
                            // none.
                            if (sDescrizione != null) sDescrizione += "\n";
                            sDescrizione += ((XmlSchemaDocumentation)object2).Markup[0].Value;
                        }
                        else if (object2 is XmlSchemaAppInfo && ((XmlSchemaAppInfo)object2).Markup.Length != 0)
                        {
                            if (sDescrizione != null) sDescrizione += "\n";
                            sDescrizione += ((XmlSchemaAppInfo)object2).Markup[0].Value;
                        }
            _sDescrizione = sDescrizione;
        }

        private void parseAttribute(XmlSchemaAttribute attribute)
        {
            _bAttributo = true;
            _sNome = attribute.QualifiedName.Name;
            // Optional or unspecified gives 0..1, prohibited gives 0..0, and required gives 1..1.
            switch (attribute.Use)
            {
                case XmlSchemaUse.None:
                case XmlSchemaUse.Optional:
                    _nMinimo = 0;
                    _nMassimo = 1;
                    break;
                case XmlSchemaUse.Prohibited:
                    _nMinimo = 0;
                    _nMassimo = 0;
                    break;
                case XmlSchemaUse.Required:
                    _nMinimo = 1;
                    _nMassimo = 1;
                    break;
            }
            // The schema type name is passed so parseSimpleType can recognise the office list
            // case.
            if (attribute.AttributeType is XmlSchemaSimpleType)
                parseSimpleType((XmlSchemaSimpleType)attribute.AttributeType, attribute.SchemaTypeName.Name);
            else if (attribute.AttributeType is XmlSchemaDatatype)
                parseDatatype((XmlSchemaDatatype)attribute.AttributeType);
            else
                throw new Exception("Tipo di attribute.AttributeType non gestito.");
        }

        private void parseElement(XmlSchemaElement elemento)
        {
            // Elements take their name and namespace from the compiled qualified name, so apriTag
            // can later give them a prefix.
            _sNome = elemento.QualifiedName.Name;
            _sNamespace = elemento.QualifiedName.Namespace;
            _bNillable = elemento.IsNillable;
            // An element without a compiled type becomes a free text field.
            if (elemento.ElementType == null)
                _nTipo = Tipo.EDIT;
            else if (elemento.ElementType is XmlSchemaDatatype)
                parseDatatype((XmlSchemaDatatype)elemento.ElementType);
            else if (elemento.ElementType is XmlSchemaSimpleType)
                parseSimpleType((XmlSchemaSimpleType)elemento.ElementType);
            else if (elemento.ElementType is XmlSchemaComplexType)
                parseComplexType((XmlSchemaComplexType)elemento.ElementType);
            else
                throw new Exception("Tipo di elemento.ElementType non gestito.");
            // Each identity constraint becomes a Vincolo stored on this element, in a list by
            // kind: key, keyref or unique.
            if (elemento.Constraints != null && elemento.Constraints.Count > 0)
                foreach (XmlSchemaObject o in elemento.Constraints)
                {
                    XmlSchemaIdentityConstraint constraint = (XmlSchemaIdentityConstraint)o;
                    Vincolo vincolo = new Vincolo();
                    vincolo.sNome = constraint.Name;
                    // Example: selector "ese:det/ese:ID" gives sSelector {"det","ID"} and sPath
                    // "det/ID".
                    vincolo.sSelector = constraint.Selector.XPath.Split('/');
                    vincolo.sPath = "";
                    for (int i = 0; i < vincolo.sSelector.Length; i++)
                    {
                        vincolo.sSelector[i] = soloNomeElemento(vincolo.sSelector[i]);
                        vincolo.sPath += "/" + vincolo.sSelector[i];
                    }
                    vincolo.sPath = vincolo.sPath.Substring(1);
                    //Associamo le chiavi di ogni elemento in modo tale da segnare che il valore può essere riproposto da altri campi a cui è associato
                    if (constraint.Fields.Count != 1)
                        throw new Exception("Vincoli con più di un field non supportati.");
                    // Only single-field constraints get this far; the check above throws for any
                    // other count.
                    vincolo.sField = new string[constraint.Fields.Count];
                    int nField = 0;
                    foreach (XmlSchemaObject of in constraint.Fields)
                    {
                        XmlSchemaXPath field = (XmlSchemaXPath)of;
                        vincolo.sField[nField++] = field.XPath;
                    }
                    if (constraint is XmlSchemaKey)
                        _vincoliKey.Add(vincolo);
                    else if (constraint is XmlSchemaKeyref)
                    {
                        XmlSchemaKeyref keyref = (XmlSchemaKeyref)constraint;
                        vincolo.sRef = keyref.Refer.Name;
                        _vincoliKeyref.Add(vincolo);
                    }
                    else if (constraint is XmlSchemaUnique)
                        _vincoliUnique.Add(vincolo);
                    else
                        throw new Exception("Tipo di vincolo non gestito");
                }
        }

        private void parseComplexType(XmlSchemaComplexType complex)
        {
            // Simple content over a simple type takes its enumeration or edit behaviour from that
            // type. Without a base type, the compiled datatype is used instead.
            if (complex.BaseSchemaType != null)
            {
                if (complex.BaseSchemaType is XmlSchemaSimpleType)
                    parseSimpleType((XmlSchemaSimpleType)complex.BaseSchemaType);
            }
            else if (complex.Datatype != null)
                parseDatatype(complex.Datatype);

            // Attribute uses are parsed before the content, and each becomes a child node with
            // this node as parent, kept in _attributi rather than _lista.
            if (complex.AttributeUses != null)
                foreach (DictionaryEntry de in complex.AttributeUses)
                {
                    Elemento oChild = new Elemento(this, (XmlSchemaAnnotated)de.Value, CategoriaAtto, DocumentName);
                    // Exact type name comparison; only real XmlSchemaAttribute objects get a
                    // default, and it is stored apart from sValore.
                    Type t = de.Value.GetType();
                    if (t.Name == "XmlSchemaAttribute")
                    {
                        oChild._sValoreDefault = ((XmlSchemaAttribute)de.Value).DefaultValue;
                    }
                    _attributi.Add(oChild);
                }
            // A content group produces the child nodes; other content kinds only decide the node's
            // own kind.
            if (complex.ContentTypeParticle is XmlSchemaGroupBase)
                parseGroupBase((XmlSchemaGroupBase)complex.ContentTypeParticle);
            else
                switch (complex.ContentType)
                {
                    case XmlSchemaContentType.Empty:
                        _nTipo = Tipo.EMPTY;
                        break;
                    case XmlSchemaContentType.Mixed:
                        // Mixed content that is really mixed becomes free string text; otherwise
                        // the node has no content.
                        if (complex.IsMixed)
                        {
                            _nTipo = Tipo.EDIT;
                            _sTipoBase = "string";
                        }
                        else _nTipo = Tipo.EMPTY;
                        break;
                    case XmlSchemaContentType.TextOnly:
                        // For dirittireali a non-empty list comes from parseSimpleType above and
                        // is stored in Comuni.listaDirittiReali, and the node stays an
                        // enumeration. A later dirittireali with no values takes that stored list.
                        if (_sNome.ToLower() != "dirittireali")
                            _nTipo = Tipo.EDIT;
                        else
                        {
                            if (_lista != null && _lista.Count > 0)
                                Comuni.listaDirittiReali = _lista;
                            else
                            {
                                _lista = Comuni.listaDirittiReali;
                                _nTipo = Tipo.ENUMERATION;
                            }
                        }
                        break;
                    default:
                        throw new Exception("Tipo di complex.ContentType non gestito.");
                }
        }

        private void parseDatatype(XmlSchemaDatatype datatype)
        {
            _nTipo = Tipo.EDIT;
            // The base type name is the text after the first underscore in the datatype's runtime
            // class name. Other code compares it with names such as "boolean" and "NMTOKEN".
            _sTipoBase = datatype.GetType().FullName.Split('_')[1];
            if ((_sTipoBase == "boolean") && (_nStato == Stato.SEGNAPOSTO))
                _sValore = "true";
        }

        private void parseGroupBase(XmlSchemaGroupBase gbase)
        {
            // xs:all and xs:sequence both act as sequences.
            if (gbase is XmlSchemaAll || gbase is XmlSchemaSequence)
                _nTipo = Tipo.SEQUENCE;
            else if (gbase is XmlSchemaChoice)
                _nTipo = Tipo.CHOICE;
            else
                throw new Exception("Tipo di XmlSchemaGroupBase non gestito");

            //CREOSEQUENCE SPECIALE                            
            if (gbase.MaxOccurs > 1 && nTipo == Tipo.SEQUENCE)
            {
                // A sequence that can repeat becomes a container holding one group copy. Only
                // copies added by the user skip the placeholder flag.
                _nTipo = Tipo.SEQUENCESPECIALE;
                if (!_isNewFromUser)
                    _forzaSequencePlaceHolder = true;

                uint m = 0;
                // Unbounded is stored as 0, which leaves the label out; for example, a maximum of
                // 3 gives the label " (Massimo 3)".
                if (gbase.MaxOccursString == "unbounded")
                    m = 0;
                else m = (uint)gbase.MaxOccurs;

                // The container copy is added before its items are built, so the items can reach
                // it as their parent.
                _lista.Add(new Elemento(this, gbase, m, CategoriaAtto, DocumentName));

                if (m != 0)//Se diverso da unbound
                    _labelSequenzaSpeciale = " (Massimo " + m.ToString() + ")";

                Elemento nuovoFiglio = (Elemento)_lista[_lista.Count - 1];
                //Scorro tutti i vari elementi figli
                foreach (XmlSchemaObject anno in gbase.Items)
                {
                    XmlSchemaAnnotated annon = ((XmlSchemaAnnotated)anno);
                    nuovoFiglio._lista.Add(new Elemento(nuovoFiglio, annon, CategoriaAtto, DocumentName, true));
                }

                // leggiXml later divides the XML child count by this number.
                _nElementiSequenzaSpeciale = gbase.Items.Count;
            }
            else
            {
                foreach (XmlSchemaObject xso in gbase.Items)
                {
                    XmlSchemaAnnotated annotated = (XmlSchemaAnnotated)xso;
                    if (annotated is XmlSchemaElement)
                    {
                        XmlSchemaElement elemento = (XmlSchemaElement)annotated;
                        // An element item is created max(minOccurs, 1) times: minOccurs 3 gives
                        // three nodes, and minOccurs 0 gives one node, which starts as a
                        // placeholder.
                        for (int i = 0; i < (elemento.MinOccurs == 0 ? 1 : elemento.MinOccurs); i++)
                            _lista.Add(new Elemento(this, annotated, CategoriaAtto, DocumentName));
                    }
                    else
                        _lista.Add(new Elemento(this, annotated, CategoriaAtto, DocumentName));
                }
            }
        }

        /// <summary>
        /// PER ELEMENTI CON TIPO DA ENUM ES "CONSEGNARE SENTENZA COMPLETA", CO FILTRO SU MATERIA
        /// </summary>
        /// <param name="simple"></param>
        private void parseSimpleType(XmlSchemaSimpleType simple, string schemaTypeName = "")
        {
            // Name of the simple type; anonymous types have none.
            _sDerivaDa = simple.Name;
            if (simple.Datatype != null)
            {
                _sTipoBase = simple.Datatype.GetType().FullName.Split('_')[1];
                if ((_sTipoBase == "boolean") && (_nStato == Stato.SEGNAPOSTO))
                    _sValore = "true";
            }

            if (simple.Content is XmlSchemaSimpleTypeRestriction)
            {
                XmlSchemaSimpleTypeRestriction restriction = (XmlSchemaSimpleTypeRestriction)simple.Content;
                // A restriction starts as an enumeration. Below, a whitespace, pattern, length or
                // range facet turns it into a free edit field.
                _nTipo = Tipo.ENUMERATION;

                // The offices come from UfficioGiudiziario.ConPec instead of the facets, as
                // {Certificato, Nome} pairs.
                if ((_sNome != null) && (_sNome == "ufficio") && (schemaTypeName == "UfficioTelematico"))
                {
                    foreach (UfficioGiudiziario u in UfficioGiudiziario.ConPec)
                        _lista.Add(new string[] { u.Certificato, u.Nome });
                }
                else
                    foreach (XmlSchemaObject xso in restriction.Facets)
                    {
                        XmlSchemaFacet facet = (XmlSchemaFacet)xso;
                        if (facet is XmlSchemaWhiteSpaceFacet ||
                            facet is XmlSchemaPatternFacet ||
                            facet is XmlSchemaLengthFacet ||
                            facet is XmlSchemaMinExclusiveFacet ||
                            facet is XmlSchemaMaxExclusiveFacet ||
                            facet is XmlSchemaMinInclusiveFacet ||
                            facet is XmlSchemaMaxInclusiveFacet)
                            _nTipo = Tipo.EDIT;
                        // Each facet not excluded below adds a {value, annotation} pair, whether
                        // it is an enumeration value or a pattern.
                        string sValore = facet.Value;
                        string sAnnotation = null;
                        if (facet.Annotation != null)
                            foreach (XmlSchemaObject object2 in facet.Annotation.Items)
                            {
                                XmlSchemaDocumentation doc = (XmlSchemaDocumentation)object2;
                                if (doc.Markup.Length != 0)
                                {
                                    if (sAnnotation != null)
                                        sAnnotation += "\n";
                                    sAnnotation += doc.Markup[0].Value;
                                }
                            }
                        bool dontAdd = false;
                        // A fixed length is stored as the pattern ".{n}": for example, length 5
                        // gives ".{5}".
                        if (facet is XmlSchemaLengthFacet)
                            sValore = ".{" + sValore + "}";
                        else if (facet is XmlSchemaMinInclusiveFacet || facet is XmlSchemaMinExclusiveFacet || facet is XmlSchemaMaxInclusiveFacet || facet is XmlSchemaMaxExclusiveFacet)
                        {
                            // A range facet whose value parses as an integer or date becomes the
                            // input limit and is not added to the list.
                            this.VincoloImmissione = GetVincoloImmissione(facet, sValore);
                            if (this.VincoloImmissione != null)
                                dontAdd = true;
                        }
                        else if (facet is XmlSchemaMinLengthFacet || facet is XmlSchemaMaxLengthFacet || facet is XmlSchemaTotalDigitsFacet || facet is XmlSchemaFractionDigitsFacet)
                        {
                            // A length or digit limit is no value to pick or match: it is not
                            // stored, and it makes a free edit field unless the type lists values.
                            dontAdd = true;
                            if (!restriction.Facets.OfType<XmlSchemaEnumerationFacet>().Any())
                                _nTipo = Tipo.EDIT;
                        }
                        // Anything not excluded goes into the list, so a list facet with no
                        // enumeration values can still leave pattern entries in an edit field.
                        if (!dontAdd) _lista.Add(new string[] { sValore, sAnnotation });
                    }
            }
            else if (Utilita.sonoInDebug())
            {
                // Other simple type contents leave the node unchanged; in debug builds a message
                // box reports it.
                System.Windows.Forms.MessageBox.Show("XmlSchemaSimpleType non gestito. (Procedura parseSimpleType)");
            }
        }

        private VincoloValore GetVincoloImmissione(XmlSchemaFacet Facet, string Svalore)
        {
            VincoloValoreImmesso TipoVincolo;
            if (Facet is XmlSchemaMinInclusiveFacet) TipoVincolo = VincoloValoreImmesso.MinInclusivo;
            else if (Facet is XmlSchemaMinExclusiveFacet) TipoVincolo = VincoloValoreImmesso.MinEsclusivo;
            else if (Facet is XmlSchemaMaxInclusiveFacet) TipoVincolo = VincoloValoreImmesso.MaxInclusivo;
            else if (Facet is XmlSchemaMaxExclusiveFacet) TipoVincolo = VincoloValoreImmesso.MaxEsclusivo;
            else return null;

            int iValore;
            // An integer is tried first; a value that is not an integer but parses as a date gives
            // a date limit. A value that parses as neither gives null.
            if (int.TryParse(Svalore, out iValore))
                return new VincoloValoreIntero(TipoVincolo, iValore);

            DateTime dValore;
            if (DateTime.TryParse(Svalore, out dValore))
                return new VincoloValoreData(TipoVincolo, dValore);

            return null;
        }

        /// <summary>
        /// Input limit from one range facet. Callers tell the integer form from the date form by
        /// the subclass, and TipoVincolo says which bound it is and whether it is inclusive.
        /// </summary>
        public class VincoloValore
        {
            public VincoloValoreImmesso TipoVincolo;
            public VincoloValore(VincoloValoreImmesso TipoVincolo)
            {
                this.TipoVincolo = TipoVincolo;
            }
        }

        public class VincoloValoreIntero : VincoloValore
        {
            public int LimiteIntero;
            public VincoloValoreIntero(VincoloValoreImmesso TipoVincolo, int LimiteIntero)
                : base(TipoVincolo)
            {
                this.LimiteIntero = LimiteIntero;
            }
        }

        public class VincoloValoreData : VincoloValore
        {
            public DateTime LimiteData;
            public VincoloValoreData(VincoloValoreImmesso TipoVincolo, DateTime LimiteData)
                : base(TipoVincolo)
            {
                this.LimiteData = LimiteData;
            }
        }

        private void parseParticle(XmlSchemaParticle particle)
        {
            _nMinimo = (uint)particle.MinOccurs;
            // "unbounded" is stored as 0; minOccurs and maxOccurs are decimals in the schema API
            // and are cast to uint here.
            if (particle.MaxOccursString == "unbounded")
                _nMassimo = 0;
            else
                _nMassimo = (uint)particle.MaxOccurs;
        }

        /// <summary>
        /// Counts the used children that share the element's name, including the element itself
        /// when it is used. Placeholders are left out, so limits apply only to copies that will be
        /// written.
        /// </summary>
        private uint contaFigliStessoTipoXmlDi(Elemento elemento)
        {
            uint num = 0;
            foreach (Elemento child in lista)
                if (child._nStato == Stato.USATO && child._sNome == elemento._sNome)
                    num++;
            return num;
        }

        private uint contaFigliStessoTipoXmlPrimaDi(Elemento elemento)
        {
            uint num = 0;
            // Counts only the unbroken run of same-named siblings right before the element,
            // whatever their state. Example: for [a,a,b,a], the last a gives 0 and the second a
            // gives 1.
            for (int i = lista.IndexOf(elemento) - 1; i >= 0; i--)
            {
                Elemento child = (Elemento)lista[i];
                if (child._sNome == elemento._sNome)
                    num++;
                else
                    break;
            }
            return num;
        }

        private bool eliminabile(Elemento elemento)
        {
            bool flag = true;
            if (elemento.bAttributo)
                flag = elemento.eliminabile();
            else
            {
                uint num = contaFigliStessoTipoXmlDi(elemento);
                // Example: minimum 1 with two used copies is removable. One used copy is removable
                // only if the minimum is 0, or if it is nillable and can fall back to xsi:nil.
                flag = num > elemento._nMinimo || num == 1 && elemento._bNillable;
            }
            return flag;
        }

        private bool aggiungibile(Elemento elemento)
        {
            if (elemento.bAttributo)
                return elemento.aggiungibile();
            else
                return elemento._nMassimo == 0 || contaFigliStessoTipoXmlDi(elemento) < elemento._nMassimo;
        }

        private bool elimina(Elemento elemento)
        {
            bool flag = false;
            if (elemento.bAttributo)
                elemento._nStato = Stato.SEGNAPOSTO;
            else if (eliminabile(elemento))
            {
                // With more than one used copy the node is removed from the list. The last copy
                // stays as a placeholder, so the slot remains and can be added again.
                if (contaFigliStessoTipoXmlDi(elemento) > 1)
                    _lista.Remove(elemento);
                else
                    elemento._nStato = Stato.SEGNAPOSTO;
                flag = true;
            }
            return flag;
        }

        private Elemento aggiungi(Elemento elemento)
        {
            Elemento eNuovo = null;
            // && binds tighter than ||, so any element named "Marca" skips the limit check
            // whatever the category. The benemobile/beneimmobile exception applies only to that
            // one category and document.
            if (aggiungibile(elemento) ||
                (elemento.CategoriaAtto == "Cur-siecic-concorsuali" &&
                elemento.DocumentName.ToLower() == "inventario"
                && (elemento.sNome.ToLower() == "benemobile"
                || elemento.sNome.ToLower() == "beneimmobile") || elemento.sNome == "Marca"))
            {
                int i = lista.IndexOf(elemento);
                // The copy is built from the same schema object and flagged as new from the user,
                // so a repeatable group inside it is not forced to a placeholder.
                eNuovo = new Elemento(this, elemento._annotated, CategoriaAtto, DocumentName, false, true);
                lista.Insert(i + 1, eNuovo);
            }
            return eNuovo;
        }

        private string apriTag(Hashtable xmlns)
        {
            // A namespace gets a prefix the first time a tag uses it, numbered from the entry
            // count minus one: with 2 entries already present the new one is "N1". An empty prefix
            // means the default namespace.
            if (!xmlns.ContainsKey(_sNamespace))
                xmlns.Add(_sNamespace, "N" + (xmlns.Count - 1).ToString());
            string s = (string)xmlns[_sNamespace];
            if (s != "")
                s += ":";
            return "<" + s + _sNome;
        }

        private string chiudiTag(Hashtable xmlns)
        {
            // EMPTY and nillable placeholder tags close themselves, so apriTag followed by
            // chiudiTag forms one empty tag.
            if ((_nTipo == Tipo.EMPTY) || (_nStato == Stato.SEGNAPOSTO && _bNillable))
                return "/>";
            // The prefix was registered by apriTag for this node, so the lookup succeeds only
            // after the tag has been opened.
            string s = (string)xmlns[_sNamespace];
            if (s != "")
                s += ":";
            return "</" + s + _sNome + ">";
        }

        private string identaXml(string sXml)
        {
            StringBuilder sb = new StringBuilder();
            // Adds one leading space to each non-empty line and drops empty ones, so each nesting
            // level adds one space.
            string[] asLinee = sXml.Split('\n');
            for (int i = 0; i < asLinee.Length; i++)
                if (asLinee[i].Length > 0)
                    sb.Append(" " + asLinee[i] + "\n");
            return sb.ToString();
        }

        public void SetStatoCheckBox(Utilities.NaturaGiuridica.Tipo Natura)
        {
            // Companies and public bodies make the check box unavailable, with a message
            // explaining why. Any other nature resets it to available.
            if (Natura == Utilities.NaturaGiuridica.Tipo.PG_Societa)
            {
                isCheckBoxCheckkabile = false;
                MessaggioCheckBoxChecking = "Le società non prevedono un nome, solo la Denominazione";
            }
            else if (Natura == Utilities.NaturaGiuridica.Tipo.PG_Ente)
            {
                isCheckBoxCheckkabile = false;
                MessaggioCheckBoxChecking = "Gli enti non prevedono un nome, solo la Denominazione";
            }
            else
            {
                isCheckBoxCheckkabile = true;
                MessaggioCheckBoxChecking = "";
            }
        }

        /// <summary>
        /// Controlla se vi è un elemento PersonaFisica. Se ne vi è consulta il NaturaGiuridica e ne ritorna il valore
        /// </summary>
        /// <returns></returns>
        public bool PossoCalcolareCodFisc()
        {
            Elemento AttributoNatura = this.getAttributo("naturaGiuridica");
            return
                AttributoNatura == null || String.IsNullOrEmpty(AttributoNatura.sValore) ||
                NaturaGiuridica.IsPersonaFisica(AttributoNatura.sValore);
        }

        /// <summary>
        /// Se sto usando le esecuzioni Civili e ho un elemento richiamabile: risponde vero
        /// </summary>
        /// <returns></returns>
        public bool IsListaEsecuzioni(Documento TipoDiAttoCorrente)
        {
            // Combines the category of the current act with the parent-name test in IsElementoRef.
            return TipoDiAttoCorrente.categoria.sNome == "Introduttivi-siecic-esecuzioni" && this.IsElementoRef();
        }

        /// <summary>
        /// Risponde vero se può ripescari gli elementi precedenti
        /// </summary>
        /// <returns></returns>
        public bool IsElementoRef()
        {
            // Only the direct parent's name is checked, ignoring case, against four fixed names.
            // The root always gives false.
            return (
                //Under
                (this.padre != null && (
                //Creditore o Debitore
                this.padre.sNome.ToLower() == "datiprocedente" || this.padre.sNome.ToLower() == "datidebitore" ||
                //Quando aggiunta mi da Qualifiche non Corrette
                this.padre.sNome.ToLower() == "riferimentoavvocato" || this.padre.sNome.ToLower() == "datiterzo")));
        }

        /// <summary>
        /// Procedura per generare XPath di un valore attuale. Saltando o no il primo valore.
        /// Generalmente son tutti in "Parte/..."
        /// </summary>
        /// <param name="bSaltaPrimo"></param>
        /// <returns></returns>
        private string generaXPath(bool bSaltaPrimo = false)
        {
            string sPath = "";
            for (Elemento c = this; c != null; c = c._padre)
            {
                // With bSaltaPrimo the root step is left out, so the path is relative to the root
                // element.
                if (c._padre == null & bSaltaPrimo) //padre 
                {
                    //Se finito cammino salta, vedi parametro
                    break;
                }
                // Anonymous groups have no tag, so they add no step; attributes end the path with
                // /@name.
                if (!c._bAnonimo)
                {
                    if (c._bAttributo)
                        sPath = "/@" + c._sNome + sPath;
                    else
                    {
                        // The position counts only same-named siblings immediately before this
                        // node, plus one.
                        uint ui = 1;
                        if (c._padre != null)
                            ui += c._padre.contaFigliStessoTipoXmlPrimaDi(c);

                        // Only the innermost step omits the position when it is 1, which lets
                        // leggiXml match every same-named node and copy the extra ones.
                        if (sPath == "" && ui == 1)
                            sPath = "/*[local-name()='" + c._sNome + "']";
                        else
                            sPath = "/*[local-name()='" + c._sNome + "'][" + ui + "]" + sPath;
                    }
                }
            }
            return sPath;
        }

        /// <summary>
        /// Verifica se l'elemento attuale è un Nmtoken e con chiave primaria
        /// </summary>
        public bool isId_Token()
        {
            return (this.sNome == "ID" && this.sTipoBase == "NMTOKEN");
        }

        public static void SortListaBySnome(Elemento DaOrdinare)
        {
            // OrderBy is stable, so items with equal names keep their order. Every item must be an
            // Elemento, or Cast throws.
            List<Elemento> x =
                DaOrdinare.lista.Cast<Elemento>().OrderBy(el => el.sNome).ToList();
            DaOrdinare.lista = new ArrayList(x);
        }
        
        /// <summary>
        /// Vincolo tra più elementi dello stesso file Xml. Per ora veniva usato solo per risolvere problema cross riferimento 
        /// </summary>
        public class Vincolo
        {
            public string sNome; //EseCooperativa, EseSocio, cessionarioCessaCessionarioSpecificad8714a35a6c1da4993bd34fd90865034
            public string[] sSelector;  //ese:detID,det:ID per dettaglioCreditoriID, ese/det/ID per dettaglioRicavoID, eseec-:datiFondo,eseec-:beniPignoramento per beneID
            /// <summary>
            /// Selector steps with prefixes removed, joined by "/"; getVincoloRiferimento compares
            /// this with a node's path of names.
            /// </summary>
            public string sPath; //ese/det/decID,eseec-/datiFondo/beniPignoramento,eseec-/datiFondo/beniPignoramento/beneEseSITID. Sostanzialmente non da percorso diretto mi da i 
            /// <summary>
            /// Holds exactly one raw field XPath, since parseElement rejects any other count.
            /// </summary>
            public string[] sField;//DettaglioCreditoriID, ID, BeneID,,, BeneID --> Valori dei parent con lo stesso sPath
            /// <summary>
            /// Local name of the key that a keyref points to; it is set only for keyref
            /// constraints.
            /// </summary>
            public string sRef; //DettaglioRicavoID,,, DettaglioCreditoridI
        }
    }
}
