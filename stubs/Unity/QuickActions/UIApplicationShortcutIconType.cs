// Stand-in for the Quick Actions plugin's icon enum (the client has its own QuickActionsPlugin, which offers no shortcut).
public enum UIApplicationShortcutIconType { None }
