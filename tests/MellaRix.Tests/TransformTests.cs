/*
 * Checks one latitude/longitude conversion to plane coordinates and one degree-minute string; the
 * assembly attribute makes all tests here run one at a time.
 */
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellaRix.Tests
{
    public class TransformTests
    {
        [Fact]
        public void TransformsLatitudeLongitudeToZoneIX()
        {
            double x = 0, y = 0;
            // Index 8 selects zone IX, the ninth entry counted from 0.
            CordinateTransform.Transform(36 + 6 / 60.0 + 13.58925 / 3600, 140 + 5 / 60.0 + 16.27815 / 3600, 8, ref x, ref y);

            Assert.Equal(11543.6883, x, 0.001);
            Assert.Equal(22916.2436, y, 0.001);
            // "3541.5" is 35° 41.5', which is about 35.6916667°.
            Assert.Equal(35 + 41.5 / 60, Encoding.ASCII.GetBytes("3541.5").From60To10(), 9);
        }
    }
}
