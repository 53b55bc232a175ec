namespace FenraRo.AnthropinoDynamiko.DataModel
{
    /// <summary>
    /// The apps of the HR suite; each front end says which one it is.
    /// </summary>
    public enum HrApp
    {
        Organogramma
    }
}
