namespace CoreLib.DataStorage;

/// <summary>
/// Opens a fresh database context; the caller disposes it when its operation is done.
/// </summary>
public delegate TDataBase ConnectDelegate<out TDataBase>() where TDataBase : DataBase;
