using System;
using System.Collections;
using System.Collections.Generic;

/**
 * Класс данных.
 * */
public class DataObject : IDataObject
{
	/**
	 * Данные.
	 * */
	private Hashtable data;

	public DataObject(){
		this.data = new Hashtable ();
	}

	/**
	 * Пустой объект данных.
	 * */
	public static DataObject Empty{
		get{ 
			return new DataObject ();
		}
	}

	/**
	 * Гетер/сетер данных по ключу.
	 * */
	public object this[string key]{
		get{ 
			// A Hashtable returns null for a missing key, so reference getters return null.
			return this.data [key];
		}
		set{
			this.data [key] = value;
		}
	}

	/**
	 * Записать байт.
	 * */
	public void PutByte(string key, Byte value){  
		this [key] = value;
	}

	/**
	 * Прочитать байт.
	 * */
	public Byte GetByte(string key){
		// Unboxing casts throw on a missing key or a different stored type, such as an int read as
		// a long.
		return (Byte)this [key];
	}

	/**
	 * Записать массив байт.
	 * */
	public void PutByteArray(string key, Byte[] value){
		this [key] = value;
	}

	/**
	 * Прочитать массив байт.
	 * */
	public Byte[] GetByteArray(string key){
		return (Byte[])this [key];
	}

	/**
	 * Записать логический тип.
	 * */
	public void PutBool(string key, bool value){
		this [key] = value;
	}

	/**
	 * Прочитать логический тип.
	 * */
	public bool GetBool(string key){
		return (bool)this [key];
	}

	/**
	 * Записать целочисленный тип.
	 * */
	public void PutInt(string key, int value){
		this [key] = value;
	}

	/**
	 * Прочитать целочисленный тип.
	 * */
	public int GetInt(string key){
		return (int)this [key];
	}

	/**
	 * Записать массив целочисленных типов.
	 * */
	public void PutIntArray(string key, int[] value){
		this [key] = value;
	}

	/**
	 * Прочитать массив целочисленных типов.
	 * */
	public int[] GetIntArray(string key){
		return (int[])this [key];
	}

	/**
	 * Записать список целочисленных типов.
	 * */
	public void PutIntList(string key, List<int> value){ 
		this [key] = value;
	}

	/**
	 * Прочитать список целочисленных типов.
	 * */
	public List<int> GetIntList(string key){
		return (List<int>)this [key];
	}

	/**
	 * Записать вещественный тип.
	 * */
	public void PutFloat(string key, float value){
		this [key] = value;
	}

	/**
	 * Прочитать вещественный тип.
	 * */
	public float GetFloat(string key){
		return (float)this [key];
	}

	/// <summary>
	/// Stores the array for GetFloatArray under the same key.
	/// </summary>
	public void PutFloatArray(string key, float[] value){ 
		this [key] = value;
	}

	/**
	 * Прочитать массив вещественных типов.
	 * */
	public float[] GetFloatArray(string key){ 
		return (float[])this [key];
	}

	/**
	 * Записать длинный целочисленный тип.
	 * */
	public void PutLong(string key, long value){
		this [key] = value;
	}

	/**
	 * Прочитать длинный целочисленный тип.
	 * */
	public long GetLong(string key){
		return (long)this [key];
	}

	/**
	 * Записать массив длинных целочисленных типов.
	 * */
	public void PutLongArray(string key, long[] value){
		this [key] = value;
	}

	/**
	 * Прочитать массив длинных целочисленных типов.
	 * */
	public long[] GetLongArray(string key){
		return (long[])this [key];
	}

	/**
	 * Записать длинный вещественный тип.
	 * */
	public void PutDouble(string key, double value){
		this [key] = value;
	}

	/**
	 * Прочитать длинный вещественный тип.
	 * */
	public double GetDouble(string key){
		return (double)this [key];
	}

	/**
	 * Записать массив длинных вещественных типов.
	 * */
	public void PutDoubleArray(string key, double[] value){
		this [key] = value;
	}

	/**
	 * Прочитать массив длинных вещественных типов.
	 * */
	public double[] GetDoubleArray(string key){
		return (double[])this [key];
	}

	/**
	 * Записать символьный тип.
	 * */
	public void PutChar(string key, char value){ 
		this [key] = value;
	}

	/**
	 * Прочитать символьный тип.
	 * */
	public char GetChar(string key){
		return (char)this [key];
	}

	/**
	 * Записать строковый тип.
	 * */
	public void PutString(string key, string value){ 
		this [key] = value;
	}

	/**
	 * Прочитать строковый тип.
	 * */
	public string GetString(string key){
		return (string)this [key];
	}

	/**
	 * Записать массив строковых типов.
	 * */
	public void PutStringArray(string key, string[] value){ 
		this [key] = value;
	}

	/**
	 * Прочитать массив строковых типов.
	 * */
	public string[] GetStringArray(string key){
		return (string[])this [key];
	}

	/**
	 * Записать список строковых типов.
	 * */
	public void PutStringList(string key, List<string> value){ 
		// Writes the table directly, which has the same effect as the indexer.
		this.data [key] = value;
	}

	/**
	 * Прочитать список строковых типов.
	 * */
	public List<string> GetStringList(string key){
		return (List<string>)this.data [key];
	}

	/**
	 * Записать дженерик данный.
	 * */
	public void PutData<T>(string key, T value){
		this [key] = value;
	}

	/**
	 * Прочитать дженерик данные.
	 * */
	public T GetData<T>(string key){
		// A value type T throws when the key is missing, because null cannot be unboxed.
		return (T)this [key];
	}

	/**
	 * Записать массив дженерик данных.
	 * */
	public void PutDataArray<T>(string key, T[] value){
		this [key] = value;
	}

	/**
	 * Прочитать массив дженерик данных.
	 * */
	public T[] GetDataArray<T>(string key){
		return (T[])this [key];
	}

	/**
	 * Записать список дженерик данных.
	 * */
	public void PutDataList<T>(string key, List<T> value){
		this [key] = value;
	}

	/**
	 * Прочитать список дженерик данных.
	 * */
	public List<T> GetDataList<T>(string key){
		return (List<T>)this [key];
	}

	/**
	 * Записать объект данных.
	 * */
	public void PutDataObject(string key, IDataObject value){
		this [key] = value;
	}

	/**
	 * Прочитать объект данных.
	 * */
	public IDataObject GetDataObject(string key){
		return (IDataObject)this [key];
	}

	/**
	 * Записать массив объектов данных.
	 * */
	public void PutDataArray(string key, IDataArray value){
		this [key] = value;
	}

	/**
	 * Прочитать массив объектов данных.
	 * */
	public IDataArray GetDataArray(string key){
		return (IDataArray)this [key];
	}
}
