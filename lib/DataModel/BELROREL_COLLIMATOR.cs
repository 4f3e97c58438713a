/*
 * Holds a field's width and height. Clone copies both floats into a new, separate instance.
 */
namespace Belrorel.Library.DataModel
{
    /// <summary>
    /// Collimator field size.
    /// </summary>
    public class BELROREL_COLLIMATOR
    {
        public float WIDTH { get; set; }
        public float HEIGHT { get; set; }

        public BELROREL_COLLIMATOR Clone()
        {
            return (BELROREL_COLLIMATOR)MemberwiseClone();
        }
    }
}
