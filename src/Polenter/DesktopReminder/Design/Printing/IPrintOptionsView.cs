namespace Polenter.DesktopReminder.Design.Printing
{
    /// <summary>
    /// A control that edits the options of one print style.
    /// </summary>
    public interface IPrintOptionsView
    {
    }
}
