namespace FenraRo.AnthropinoDynamiko.Interfaces
{
    /// <summary>
    /// App-wide state; async handlers, so that a page can reload its data for a new user.
    /// </summary>
    public interface IAppStateService
    {
        event Func<Task> OnAppUserChange;
    }
}
