/*
 * Base for menus that report an integer id and the id of their parent.
 */
namespace SolvoTix
{
    public abstract class CMenuIdBase : CExtendedMonoBehaviour {
        public abstract int GetEnumId ();
        public abstract int GetEnumParentId ();
    }
}
