/*
 * Keeps data objects as an ordered list that can be read by index, by Length and by foreach.
 */
using System.Collections;
using System.Collections.Generic;

/**
 * Класс данных.
 * */
public class DataArray : IEnumerable, IDataArray
{
	/**
	 * Данные.
	 * */
	private List<IDataObject> data;

	public DataArray(){
		this.data = new List<IDataObject> ();
	}

	/**
	 * Длинна массива.
	 * */
	public int Length {
		get {
			return this.data.Count;
		}
	}

	/**
	 * Записать данные.
	 * */
	public void PutDataObject(string key, IDataObject value){
		// The key is ignored: values are appended in call order, so they can be read back only by
		// position.
		this.data.Add(value);
	}

	/**
	 * Получить данные по индексу.
	 * */
	public IDataObject GetDataObject(int index)
	{
		return this.data[index];
	}

	public System.Collections.IEnumerator GetEnumerator()
	{
		return this.data.GetEnumerator();
	}
}
