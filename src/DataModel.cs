 /// <summary>
 /// Delegate for handlers that take one IDataObject and return nothing.
 /// </summary>
 public delegate void DataEvent(IDataObject data);
