// Stand-in for the CAD's multi-line text: the stand-in makes none; Mechcalc only tests entities for it.
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbMText")]
    public partial class MText : Entity
    {
    }
}
