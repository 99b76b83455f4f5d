/*
 * Picks a random item with probability proportional to its weight, keeping the weights as running
 * totals that Get searches by binary search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ChanceList<T>
{

	private List<T> collection;
	private List<float> weights;

	private float totalWeight;

	public ChanceList()
	{
		this.collection = new List<T>();
		this.weights = new List<float>();
	}

	public ChanceList(IEnumerable<T> collection, IEnumerable<float> weights){
		this.collection = new List<T>(collection);
		this.weights = new List<float>(weights);
		// Must run before CalculateWeight because it sums the raw weights: [2, 3, 1] gives total
		// 6, while after conversion to the running totals [2, 5, 6] the sum would be 13.
		this.CalculateTotalWeight();
		this.CalculateWeight();
	}

	private void CalculateTotalWeight()
	{
		foreach (float e in this.weights){
			this.totalWeight += e;
		}
	}

	private void CalculateWeight()
	{
		for(int i = 1; i < this.weights.Count; i++){
			this.weights[i] += this.weights[i - 1];
		}
	}


	public void Add(T item, float weight){
		this.totalWeight += weight;
		this.collection.Add(item);
		this.weights.Add(this.totalWeight);
	}

	public T Get(){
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
				// A draw exactly on a boundary total goes to the higher index: with totals [2, 5],
				// a draw of 2 returns the second item.
				if (randomFloat >= this.weights[low]){
					return this.collection[high];
				}else
				{
					return this.collection[low];
				}
			}
		}
		return default(T);
	}
}
