namespace com.lanmeno.telvonia.Views.Interfaces
{
    /// <summary>
    /// The answer of a Yes/No/Cancel dialog.
    /// </summary>
    public enum DialogResult
    {
        Yes,
        No,
        Cancel,
    }
}
