/*
 * Signature shared by DateTrigger's day, week, month and year change events.
 */
namespace Calabash.Tools.Model.Event
{
    public delegate void DateEventHandler(object sender, DateEventArgs args);
}
