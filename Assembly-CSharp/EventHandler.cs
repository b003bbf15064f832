/// <summary>
/// Three callback types, taking no argument, one object, or an object array, all returning nothing.
/// </summary>
public delegate void EventHandler();

public delegate void EventHandlerArg(object obj);

public delegate void EventHandlerArgs(object[] objects);
