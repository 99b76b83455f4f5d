/*
 * Typed key-value store in which every supported type has a Put and Get pair keyed by string. It
 * covers primitives, strings, their arrays, int and string lists, generic values, arrays and lists
 * of T, and nested IDataObject and IDataArray values, so records can hold other records. The
 * interface says nothing about how missing keys or mismatched types are handled.
 */
using System.Collections.Generic;


public interface IDataObject
{
    void PutByte(string key, byte value);
    byte GetByte(string key);

    void PutByteArray(string key, byte[] value);
    byte[] GetByteArray(string key);

    void PutBool(string key, bool value);
    bool GetBool(string key);

    void PutInt(string key, int value);
    int GetInt(string key);

    void PutIntArray(string key, int[] value);
    int[] GetIntArray(string key);

    void PutIntList(string key, List<int> value);
    List<int> GetIntList(string key);

    void PutFloat(string key, float value);
    float GetFloat(string key);

    void PutFloatArray(string key, float[] value);
    float[] GetFloatArray(string key);

    void PutLong(string key, long value);
    long GetLong(string key);

    void PutLongArray(string key, long[] value);
    long[] GetLongArray(string key);

    void PutDouble(string key, double value);
    double GetDouble(string key);

    void PutDoubleArray(string key, double[] value);
    double[] GetDoubleArray(string key);

    void PutChar(string key, char value);
    char GetChar(string key);

    void PutString(string key, string value);
    string GetString(string key);

    void PutStringArray(string key, string[] value);
    string[] GetStringArray(string key);

    void PutStringList(string key, List<string> value);
    List<string> GetStringList(string key);

    /// <summary>
    /// The generic PutData and GetData take a T chosen by the caller, with no constraint on T.
    /// </summary>
    void PutData<T>(string key, T value);
    T GetData<T>(string key);

    /// <summary>
    /// PutDataArray and GetDataArray are overloaded: the generic T[] form versus the IDataArray
    /// form, chosen by the type argument on Get and by the value type on Put.
    /// </summary>
    void PutDataArray<T>(string key, T[] value);
    T[] GetDataArray<T>(string key);

    void PutDataList<T>(string key, List<T> value);
    List<T> GetDataList<T>(string key);

    void PutDataObject(string key, IDataObject value);
    IDataObject GetDataObject(string key);

    void PutDataArray(string key, IDataArray value);
    IDataArray GetDataArray(string key);
}
