/*
 * Shared voice settings, which the engine classes map onto their own option names; for example,
 * Tone becomes pit or pitch.
 */
using Calabash.ASR.Interface;

namespace Calabash.ASR.Param
{
    public class TTSParam : IParam
    {
        public int Speed { get; set; }
        public int Volume { get; set; }
        public int Tone { get; set; }
        public string Speaker { get; set; }
    }
}
