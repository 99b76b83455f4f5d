using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Assets.Source.Configuration
{
	/// <summary>
	/// Starts a config download as soon as it is constructed; on success the reply text goes to the
	/// cache provider and the helper object is destroyed.
	/// </summary>
	class RemoteDataProvider
	{
		internal RemoteDataProvider(CacheProvider cacheProvider)
		{
			this.cacheProvider = cacheProvider;
			// Инициализация объекта-носителя корутины
			var go = new GameObject("RemoteDataProviderRoutine");
			// The coroutine needs a MonoBehaviour host, so a dedicated GameObject carries it.
			this.invoker = go.AddComponent<CoroutineCompleteInvoker>();
			// Подписка на оповещение об окончании корутины
			this.invoker.CompleteEvent += CompleteLoad;
			// Запуск корутины
			var routine = this.StartDownload(this.CompleteLoad);
			invoker.StartInstruction(routine);
		}

		private CacheProvider cacheProvider;
		private CoroutineCompleteInvoker invoker;

		private bool success;
		private string data;
		
		private readonly object doneLocker = new object();
		private bool doneFlag;

		/// <summary>
		/// Окончание попытки загрузки данных сервера
		/// </summary>
		private void CompleteLoad()
		{
			// On failure or timeout nothing is cached and the helper GameObject is kept.
			if (!success)
			{
				return;
			}
			cacheProvider.CacheServerData(data);
			GameObject.Destroy(invoker.gameObject);
		}

		private float buildVersion;
		/// <summary>
		/// Polls once per second for up to 120 seconds, then runs the callback whether or not the
		/// thread finished.
		/// </summary>
		private IEnumerator StartDownload(Action callback)
		{
			// Загрузка клиентских файлов
			ParametersController.LoadResources();
			// Создание потока для работы с сетью
			// A connection or read that fails ends the attempt as a failed one.
			var thr = new Thread(() => { try { LoadThreadMethod(); } catch (IOException) { } catch (SocketException) { } lock (this.doneLocker) { this.doneFlag = true; } });
			// Загрузка версии сборки из клиентского файла
			this.buildVersion = ParametersController.BuildVersion;
			// Запуск потока
			thr.Start();
            // Ожидание данных в течение определенного кол-ва тиков
            int ticker = 120;
			while (ticker > 0)
			{
				yield return new WaitForSeconds(1f);
				ticker--;
				// doneFlag is written by the network thread, so it is read under the same lock.
				lock (this.doneLocker)
				{
					if (this.doneFlag)
					{
						break;
					}
				}
			}
			// Вызвать калбек
			callback.Invoke();
		}


		/// <summary>
		/// Runs on a worker thread and must not call Unity APIs; it only fills data and success and
		/// sets doneFlag.
		/// </summary>
		private void LoadThreadMethod()
		{

			// The server port depends on whether this is a develop build.
			TcpClient client = new TcpClient(ParametersController.ConfigServerAddress, ParametersController.DevelopBuild ? 801 : 811);
			NetworkStream stream = client.GetStream();

			// start handshake
			var temp = BitConverter.GetBytes(1);
			stream.Write(temp, 0, temp.Length);

			// generate package
			var package = new MissionZ.ConfigRequest()
			{
				BuildVersion = this.buildVersion
			};

			// serialize package
			var request = MissionZ.PackageConverter.ToByteArray(package);

			// write package length to buffer
			var length = BitConverter.GetBytes(request.Length);
			// Framing is a four-byte length prefix followed by the serialized request.
			stream.Write(length, 0, length.Length);

			// write package data to buffer
			stream.Write(request, 0, request.Length);

			// read length of response package from server
			temp = new byte[4];
			int bytes = stream.Read(temp, 0, 4);
			if (bytes <= 0)
			{
				lock (this.doneLocker)
				{
					this.doneFlag = true;
				}
				return;
			}
			// A second four-byte read happens before the length is taken, so the first four bytes
			// of the reply are skipped.
			bytes = stream.Read(temp, 0, 4);
			if (bytes <= 0)
			{
				lock (this.doneLocker)
				{
					this.doneFlag = true;
				}
				return;
			}
			int responseLength = BitConverter.ToInt32(temp, 0);
			// A negative length ends the attempt without setting success.
			if (responseLength < 0)
			{
				lock (this.doneLocker)
				{
					this.doneFlag = true;
				}
				return;
			}

			// read response package
			var received = new MemoryStream();
			var chunk = new byte[4096];
			// Reads in chunks of up to 4096 bytes until the announced length arrives; a read of
			// zero or less ends the attempt.
			while (received.Length < responseLength)
			{
				int remaining = responseLength - (int)received.Length;
				int readCount = stream.Read(chunk, 0, Math.Min(chunk.Length, remaining));
				if (readCount <= 0)
				{
					lock (this.doneLocker)
					{
						this.doneFlag = true;
					}
					return;
				}
				received.Write(chunk, 0, readCount);
			}
			temp = received.ToArray();

			// response package converted from binary data
			var response = MissionZ.PackageConverter.FromByteArray<MissionZ.ConfigReply>(temp);

			// save loaded data
			this.data = response.Configuration;


			// load done flag
			success = true;


			lock (this.doneLocker)
			{
				this.doneFlag = true;
			}


		}

	}
}
