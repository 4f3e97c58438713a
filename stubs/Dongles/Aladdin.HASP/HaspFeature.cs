// Stand-in for the Aladdin HASP licence-key SDK: the feature a Hasp logs in to. It is a
// stand-in, not the vendor's library.
namespace Aladdin.HASP
{
    public class HaspFeature
    {
        private readonly int m_Feature;

        private HaspFeature(int feature)
        {
            m_Feature = feature;
        }

        public static HaspFeature FromFeature(int feature)
        {
            return new HaspFeature(feature);
        }
    }
}
