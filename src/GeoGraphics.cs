/*
 * Empty class: one constructor that does nothing, with no fields.
 */
namespace MellaRix
{
    public class GeoGraphics
    {
        public GeoGraphics()
        {
        }
    }
}
