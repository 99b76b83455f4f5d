// Stand-in for the game's config server: a small TCP server on this machine that speaks the
// protocol of RemoteDataProvider (an int handshake, then a length-prefixed XML ConfigRequest;
// the answer is an int header, then a length-prefixed XML ConfigReply). It answers with the
// configuration it holds for the requested build: one JSON object whose keys are the names of the
// .json files in the data folder (its subfolder named after the build, when there is one) and
// whose values are those files' contents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

public class ConfigRequest {
  public float BuildVersion;
}

public class ConfigReply {
  public string Configuration;
}

public class ConfigServer {
  /// <summary>The ports the game connects to: develop builds and release builds.</summary>
  public static readonly int[] Ports = { 801, 811 };

  private readonly string folder;
  private readonly List<TcpListener> listeners = new List<TcpListener>();

  private ConfigServer(string folder) {
    this.folder = folder;
  }

  /// <summary>Serves the data folder on this machine, on the game's ports.</summary>
  public static ConfigServer StartLocal(string folder) {
    ConfigServer server = new ConfigServer(folder);
    foreach (int port in Ports) {
      TcpListener listener = new TcpListener(IPAddress.Loopback, port);
      listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
      listener.Start();
      server.listeners.Add(listener);
      new Thread(() => server.Accept(listener)) { IsBackground = true }.Start();
    }
    return server;
  }

  public void Stop() {
    listeners.ForEach(l => l.Stop());
  }

  private void Accept(TcpListener listener) {
    try {
      while (true) {
        using (TcpClient client = listener.AcceptTcpClient()) {
          Answer(client.GetStream());
        }
      }
    }
    catch (SocketException) {
    }
    catch (ObjectDisposedException) {
    }
  }

  private void Answer(NetworkStream stream) {
    try {
      ReadInt(stream);
      byte[] request = ReadBytes(stream, ReadInt(stream));
      ConfigRequest config = (ConfigRequest)new XmlSerializer(typeof(ConfigRequest)).Deserialize(new MemoryStream(request));
      MemoryStream reply = new MemoryStream();
      new XmlSerializer(typeof(ConfigReply)).Serialize(reply, new ConfigReply { Configuration = Configuration(config.BuildVersion) });
      byte[] data = reply.ToArray();
      stream.Write(BitConverter.GetBytes(1), 0, 4);
      stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
      stream.Write(data, 0, data.Length);
    }
    catch (IOException) {
    }
  }

  /// <summary>Every .json file of the build's folder, as one object keyed by file name.</summary>
  public string Configuration(float buildVersion) {
    string build = Path.Combine(folder, buildVersion.ToString(System.Globalization.CultureInfo.InvariantCulture));
    string source = Directory.Exists(build) ? build : folder;
    StringBuilder json = new StringBuilder("{");
    foreach (string file in Directory.GetFiles(source, "*.json").OrderBy(f => f)) {
      if (json.Length > 1) {
        json.Append(',');
      }
      json.Append('"').Append(Path.GetFileNameWithoutExtension(file)).Append("\":").Append(File.ReadAllText(file));
    }
    return json.Append('}').ToString();
  }

  private static int ReadInt(Stream stream) {
    return BitConverter.ToInt32(ReadBytes(stream, 4), 0);
  }

  private static byte[] ReadBytes(Stream stream, int count) {
    byte[] buffer = new byte[count];
    for (int read = 0; read < count;) {
      int n = stream.Read(buffer, read, count - read);
      if (n <= 0) {
        throw new IOException("connection closed");
      }
      read += n;
    }
    return buffer;
  }
}
