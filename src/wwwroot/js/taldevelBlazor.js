// Browser notifications, once the user allows them.
window.taldevelBlazor = {
    requestNotificationsPermission: () => window.Notification?.permission === 'default' && Notification.requestPermission(),
    showNotification: (title, text) => window.Notification?.permission === 'granted' && new Notification(title, { body: text })
};
