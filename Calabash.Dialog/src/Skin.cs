/*
 * Plain holder of skin strings that dialogs apply in their Skin setters. Icon entries are absolute
 * URIs, background entries are colour strings for ColorUtils.Convert, and style entries are
 * resource keys for FindResource.
 */
namespace Calabash.Dialog
{
    public class Skin
    {
        public string SystemIconSource { get; set; }
        public string CustomIconSource { get; set; }
        public string TitleBackground { get; set; }  
        public string FrameBackground { get; set; }
        public string ButtonStyle { get; set; }
        public string PositionButtonStyle { get; set; }
        public string RoomLabelStyle { get; set; }
    }
}
