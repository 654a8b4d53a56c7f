/*
 * Adds nothing of its own; construction passes the query to its base.
 */
using PolisWeb.Interrogazioni;
using RegIndeTypes;
namespace PolisWeb
{
    class RegIndeWebRequest : WebServicesRequest
    {
        internal RegIndeWebRequest(Polisquery pq)
            : base(pq)
        {



        }

    }
}
