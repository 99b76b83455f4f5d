/*
 * Unity component that runs coroutines passed to StartInstruction and keeps a list of completion
 * subscribers, which are added and removed under a lock on the instance.
 */
using System;
using UnityEngine;

namespace Assets.Source.Configuration
{
	public sealed class CoroutineCompleteInvoker : MonoBehaviour
	{
		public event Action CompleteEvent
		{
			add
			{
				lock (this)
				{
					completeInvoker += value;
				}
			}
			remove
			{
				lock (this)
				{
					completeInvoker -= value;
				}
			}
		}

		public void StartInstruction(System.Collections.IEnumerator routine)
		{
			StartCoroutine(routine);
		}

		private static Action completeEvent;
		private Action completeInvoker = delegate { };
	}
}
