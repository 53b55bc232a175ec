namespace FenraRo.AnthropinoDynamiko.Transport
{
    /// <summary>
    /// What the back-end's notifications hub sends as "ReceiveNotification".
    /// </summary>
    public class NotificationMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
