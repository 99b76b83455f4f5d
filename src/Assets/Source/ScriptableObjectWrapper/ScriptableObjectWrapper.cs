using UnityEngine;

namespace Assets.Source.ScriptableObjectWrapper
{
    /// <summary>
    /// Loads the T asset from Resources, where it is saved under its type name, on first use.
    /// </summary>
    public class ScriptableObjectWrapper<T> where T : ScriptableObject
    {
        private T data;

        public T Data
        {
            get
            {
                if (data == null)
                {
                    data = Resources.Load<T>(typeof(T).Name);
                }
                return data;
            }
        }
    }
}
