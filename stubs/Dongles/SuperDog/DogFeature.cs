// Stand-in for the SuperDog licence-key SDK: the feature a Dog logs in to. It is a stand-in, not
// the vendor's library.
namespace SuperDog
{
    public class DogFeature
    {
        private readonly int m_Feature;

        private DogFeature(int feature)
        {
            m_Feature = feature;
        }

        /// <summary>The default feature of every key (id 0).</summary>
        public static DogFeature Default
        {
            get { return new DogFeature(0); }
        }

        public static DogFeature FromFeature(int feature)
        {
            return new DogFeature(feature);
        }
    }
}
