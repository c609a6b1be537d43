/*
 * Plain pairing of a PlatformId string with an integer Level.
 */
namespace DanmuPro.Model
{
    public class LevelModel
    {
        public string PlatformId { get; set; }
        public int Level { get; set; }
    }
}
