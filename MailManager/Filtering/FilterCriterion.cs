/*
 * Builds a tree of mail filters that serves two purposes: a server-side IMAP search criterion and
 * a local test on an EmailRicevuta. Each node returns its Limilabs criterion through getExpression
 * and evaluates itself in memory through match. FilterAnd and FilterOr keep their children in
 * subFilters and combine the children's results. Leaf filters leave subFilters null, so Add
 * rejects them. ToString gives an Italian description, and the composites join their children's
 * descriptions. FilterHeader and FilterBody work only as server criteria, because their match
 * throws.
 */
using MailManager.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using Limilabs.Client.IMAP;

namespace MailManager.Filtering
{
	public abstract class Filter
	{
        public Int32? id;
        public bool AlertPopup { get; set; }
        public bool AlertDing { get; set; }
        public string descrizione;
        /// <summary>
        /// Null for leaf filters and a list for FilterAnd and FilterOr; Add uses this difference to
        /// tell the two kinds apart.
        /// </summary>
        protected List<Filter> subFilters;
        
        /// <summary>
        /// Both alert flags start false. The constructor adds nothing to subFilters, so each
        /// composite subclass creates its own list.
        /// </summary>
        public Filter(params Filter[] filters)
        {
            AlertDing = false;
            AlertPopup = false;
        }
        /// <summary>
		/// Aggiungi un sottofiltro
		/// 
		/// Solo per FilterAnd e FilterOr
		/// </summary>
		public void Add(Filter f)
		{
			// Only FilterAnd and FilterOr create subFilters, so calling Add on any other filter
			// throws instead of growing it.
			if (subFilters == null)
				throw new InvalidOperationException("Impossibile aggiungere sottofiltri ad un filtro semplice.");
			subFilters.Add(f);
		}
		
		/// <summary>
		/// Metodo interno, restituisce la formula IMAP
		/// che corrisponde a questo filtro
		/// </summary>
		internal abstract ICriterion getExpression();
        /// <summary>
        /// Metodo per filtrare istantaneamente un messaggio
        /// </summary>
        public abstract bool match(EmailRicevuta d);
	}
		
	/// <summary>
	/// Tutti i messaggi
	/// </summary>
	public class FilterAll: Filter
	{
		internal override ICriterion getExpression()
		{
			// Every message matches, both on the server and in match.
			return Limilabs.Client.IMAP.Expression.All();
		}
        public override bool match(EmailRicevuta d)
        {
            return true;
        }
        public override string ToString()
        {
            return "Tutti i messaggi";
        }
        public FilterAll()
            : base() { }
	}
	
	/// <summary>
	/// Ricevuti prima della data specificata
	/// </summary>
	public class FilterUntil : Filter
	{
		protected DateTime date;
		public FilterUntil(DateTime dateFrom) :
            base()
		{
			// Only the day is kept, so both the IMAP criterion and match ignore the time of day.
			this.date = dateFrom.Date;		
		}
        public override bool match(EmailRicevuta d)
        {
            // The sent date is used when present, otherwise the received date. A message with
            // neither date never matches.
            DateTime? data = d.DataInviato ?? d.DataRicevuto;
            // The cutoff day is included: a message sent late on that day still matches, because
            // both sides are reduced to dates.
            if (data != null) return data.Value.Date <= date;
            return false;
        }
        public override string ToString()
        {
            return "Al " + date.ToShortDateString();
        }

        internal override ICriterion getExpression()
        {
            // The IMAP SENTBEFORE key is strictly earlier than the date, so it is ORed with SENTON
            // to include the cutoff day, as match does.
            return Limilabs.Client.IMAP.Expression.Or(
                Limilabs.Client.IMAP.Expression.SentBefore(date),
                Limilabs.Client.IMAP.Expression.SentOn(date));
        }
	}
	
	/// <summary>
	/// Ricevuti dopo la data specificata
	/// </summary>
	public class FilterSince : Filter
	{
		protected DateTime date;
		
		public FilterSince(DateTime dateFrom) :
            base()
		{
			this.date = dateFrom.Date;
		}
        public override bool match(EmailRicevuta d)
        {
            DateTime? data = d.DataInviato ?? d.DataRicevuto;
            // The start day is included. This agrees with IMAP SENTSINCE, which also matches on or
            // after the date.
            if (data != null) return data.Value.Date >= date;
            return false;

        }
        public override string ToString()
        {
            return "Dal " + date.ToShortDateString();
        }

        internal override ICriterion getExpression()
        {
            return Limilabs.Client.IMAP.Expression.SentSince(date);
        }
	}
	
	/// <summary>
	/// Messaggi con oggetto contenente la stringa
	/// </summary>
	public class FilterSubject : Filter
	{
		protected string subject;
		
		public FilterSubject(string subject) :
            base()
		{
			this.subject = subject;
		}
        public override string ToString()
        {
            return "oggetto contiene \"" + subject + "\"";
        }

        internal override ICriterion getExpression()
        {
            return Limilabs.Client.IMAP.Expression.Subject(subject);
        }
        public override bool match(EmailRicevuta d)
        {
            // A case-insensitive substring test, so the subject filter "fattura" matches a subject
            // such as "Invio FATTURA n. 3".
            return d.Oggetto.ToLowerInvariant().Contains(subject.ToLowerInvariant());
        }
    }
	
	/// <summary>
	/// Messaggi inviati da specifico indirizzo
	/// </summary>
	public class FilterSender : Filter
	{
		protected string email;
		
		public FilterSender(string email) :
            base()
		{
			if(email == null) throw new ArgumentNullException("email");
			this.email = email;
		}
        public override bool match(EmailRicevuta d)
        {
            // Locally the whole sender address must be equal, ignoring case. The server's FROM
            // search is given the same string as its criterion.
            return d.Mittente.Equals(this.email, StringComparison.InvariantCultureIgnoreCase);
        }
        public override string ToString()
        {
            return "(Mittente contiene " + email + ")";
        }

        internal override ICriterion getExpression()
        {
            return Limilabs.Client.IMAP.Expression.From(email);
        }
	}
	
	/// <summary>
	/// Il messaggio contiete un header specificato
	/// </summary>
	public class FilterHeader : Filter
	{
		protected string header;
		protected string value;
		
		public FilterHeader(string header, string value) :
            base()
		{
			if(header == null || header.Equals(""))
				throw new ArgumentNullException("header");
			if(value == null)
				throw new ArgumentNullException("value");
			this.header = header;
			this.value = value;
		}
        public override bool match(EmailRicevuta d)
        {
            // Header filters can only run as IMAP searches. Evaluating one locally, directly or
            // inside an AND or OR, raises NotSupportedException.
            throw new NotSupportedException("Non posso eseguire questa operazione.");
        }
        public override string ToString()
        {
            return "(Header " + header.ToUpperInvariant() + " contiene \"" + value + "\")";
        }

        internal override ICriterion getExpression()
        {
            return Limilabs.Client.IMAP.Expression.Header(header, value);
        }
	}
	
	/// <summary>
	/// Il messaggio contiene una stringa specificata
	/// </summary>
	public class FilterBody : Filter
	{
		protected string text;
		
		public FilterBody(string text) :
            base()
		{
			if(text == null) throw new ArgumentNullException("email");
			this.text = text;
		}
        public override bool match(EmailRicevuta d)
        {
            // Body text is not available to match, so this filter only works through
            // getExpression.
            throw new NotSupportedException("Non posso eseguire questa operazione.");
        }
        public override string ToString()
        {
            return "(Testo contiene \"" + text + "\")";
        }

        internal override ICriterion getExpression()
        {
            return Limilabs.Client.IMAP.Expression.Body(text);
        }
	}
	
	/// <summary>
	/// Messaggi inviati da specifici indirizzi, linkati in OR
	/// </summary>
	public class FilterFrom : Filter
	{
		protected IEnumerable<string> senders;
		
		public FilterFrom(params string[] senders) :
            base()
		{
			// Null and empty addresses are dropped. The query is lazy and runs again on every
			// Count, Any, First or Skip.
			this.senders = from s in senders
							where s != null && s.Length > 0 select s;
			// Throws when no usable address is left, for example when the only argument is "".
			// This guarantees that First in getExpression has an element.
			if(this.senders.Count() == 0)
				throw new ArgumentException("Occorre specificare almeno un indirizzo");
		}
        public override bool match(EmailRicevuta d)
        {
            // The message matches when its sender equals any listed address, ignoring case.
            return this.senders.Any(s => d.Mittente.ToLowerInvariant().Equals(s.ToLowerInvariant()));
        }

        public override string ToString()
        {
            return "(Mittente contenente " + String.Join<string>(" o ", this.senders) + ")";
        }

        internal override ICriterion getExpression()
        {
            // Builds a left-nested OR of From-header searches: for a, b and c the result is
            // Or(Or(H(a), H(b)), H(c)).
            ICriterion exp = Limilabs.Client.IMAP.Expression.Header("from", this.senders.First());
            foreach(string email in this.senders.Skip(1))
            {
                exp = Limilabs.Client.IMAP.Expression.Or(exp, Limilabs.Client.IMAP.Expression.Header("from", email));
            }
            return exp;
        }
	}

	/// <summary>
	/// Tutti i filtri inclusi sono linkati in OR
	/// </summary>
	public class FilterOr : Filter
	{
		public FilterOr(params Filter[] filters) :
            base()
		{
			subFilters = new List<Filter>(100);
			// Null children are discarded. At least one must remain, otherwise the next check
			// throws.
			subFilters.AddRange(from f in filters where f != null select f);
			if(subFilters.Count == 0)
				throw new ArgumentException("Almeno un filtro deve essere specificato.");
		}
        public override bool match(EmailRicevuta d)
        {
            // True as soon as one child matches. Children after it are not evaluated, so a later
            // FilterHeader does not throw.
            return this.subFilters.Any(s => s.match(d));
        }
        public override string ToString()
        {
            // Empty child descriptions, such as that of an empty FilterAnd, are left out so they
            // add no stray " O ".
            return "(" + String.Join<string>(" O ", (from f in subFilters select f.ToString()).Where(f => f.Length > 0)) + ")";
        }

        internal override ICriterion getExpression()
        {
            // The IMAP OR criterion takes exactly two operands, so a single child is returned as
            // it is. More children are folded from the left: three give Or(Or(c0, c1), c2).
            if (subFilters.Count == 1) return subFilters[0].getExpression();
            ICriterion actual = Limilabs.Client.IMAP.Expression.Or(subFilters[0].getExpression(), subFilters[1].getExpression());
            foreach(Filter filter in subFilters.Skip(2))
            {
                actual = Limilabs.Client.IMAP.Expression.Or(actual, filter.getExpression());
            }
            return actual;
        }
	}
	
	/// <summary>
	/// Tutti i filtri inclusi sono linkati in AND
	/// </summary>
	public class FilterAnd : Filter
	{
		/// <summary>
		/// True when no non-null child was given or added.
		/// </summary>
		public bool empty
		{
			get { return subFilters.Count == 0; }
		}
        
		/// <summary>
		/// Unlike FilterOr, an empty list is allowed here. It acts as a neutral element that
		/// matches every message.
		/// </summary>
		public FilterAnd(params Filter[] filters) :
            base()
		{
			subFilters = new List<Filter>(100);
			subFilters.AddRange(from f in filters where f != null select f);

		}
        public override bool match(EmailRicevuta d)
        {
            // With no children every message matches. Otherwise all children must match, and
            // evaluation stops at the first one that fails.
            return (subFilters.Count == 0 ?
                    true : this.subFilters.All(s => s.match(d)));
        }
        
        public override string ToString()
        {
            // An empty AND describes itself as "", and an enclosing FilterOr or FilterAnd then
            // leaves that text out.
            return (subFilters.Count == 0 ? "" :
                "(" + String.Join<string>(" E ", (from f in subFilters select f.ToString()).Where(f => f.Length > 0)) + ")");
        }

        internal override ICriterion getExpression()
        {
            // With no children the search becomes All, consistent with match. Otherwise all child
            // criteria are passed in a single And.
            return (subFilters.Count == 0 ? Limilabs.Client.IMAP.Expression.All() :
                Limilabs.Client.IMAP.Expression.And(subFilters.Select(sf=>sf.getExpression()).ToArray()));
        }
	}
}
