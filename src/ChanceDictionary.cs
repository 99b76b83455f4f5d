/*
 * Picks a random key/value pair with probability proportional to its weight; weights are kept as
 * running totals so Get can binary-search for the interval holding a random draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChanceDictionary<K, V>
{	
	private List<K> keys;
	private List<V> values;
	private List<float> weights;

	private float totalWeight;

	public ChanceDictionary()
	{
		this.keys = new List<K>();
		this.values = new List<V>();
		this.weights = new List<float>();
	}

	public void Add(K key, V value, float weight){
		this.totalWeight += weight;
		this.keys.Add(key);
		this.values.Add(value);
		// Stores the running total, not the weight: weights 2 then 3 give [2, 5] with total 5.
		this.weights.Add(this.totalWeight);
	}

	public void Remove(K key){
		var index = this.keys.IndexOf(key);
		this.keys.RemoveAt(index);
		this.values.RemoveAt(index);
		// Recovers the entry's own weight from the neighbouring totals, so removing the first of
		// [2, 5] leaves [3] and total 3. A missing key makes IndexOf return -1 and RemoveAt throw.
		var weight = index > 0 ? this.weights[index] - this.weights[index - 1] : this.weights[index];
		this.weights.RemoveAt(index);
		for (int i = index; i < this.weights.Count; i++){
			this.weights[i] -= weight;
		}
		this.totalWeight -= weight;
	}

	public KeyValuePair<K, V> Get(){
		var randomFloat = UnityEngine.Random.Range(0, this.totalWeight);
		int low = 0;
		int high = this.weights.Count;
		while (low < high)
		{
			var middle = (low + high) / 2;
			if (randomFloat < this.weights[middle])
			{
				high = middle;
			}
			else
			{
				low = middle;
			}
			if (high - low < 2){
				if (randomFloat > this.weights[low]){
					return new KeyValuePair<K, V>(this.keys[high], this.values[high]);
				}else{
					return new KeyValuePair<K, V>(this.keys[low], this.values[low]);
				}
			}
		}
		Debug.Log("ERROR OF BINARY SEARCH");
		return default(KeyValuePair<K, V>);
	}

}
