/// <summary>
/// Callback types with no parameters and no return value, for touch, tool, money, sign-in and
/// task-screen updates.
/// </summary>
public delegate void TouchDel();
public delegate void UpdateToolDel();
public delegate void UpdateMoneyDel();
public delegate void UpdateSignInDayDel();
public delegate void UpdateTaskScreenDel();
