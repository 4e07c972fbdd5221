// Stand-in for Microsoft.Xna.Framework.Storage (the console's storage device), which MonoGame
// does not have. Only the members the game calls. The one device is a folder under the user's
// local application data folder; a container is a folder in it; files are real files.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
	public sealed class StorageDevice
	{
		readonly string root;

		StorageDevice(string root)
		{
			this.root = root;
		}

		public bool IsConnected
		{
			get { return Directory.Exists(root); }
		}

		// The selector completes at once with the one device, or with none when its folder
		// cannot be made (as if the player had cancelled).
		public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
		{
			StorageDevice device = null;
			try
			{
				string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "PrilaVio");
				Directory.CreateDirectory(root);
				device = new StorageDevice(root);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			return new CompletedResult(device, callback, state);
		}

		public static StorageDevice EndShowSelector(IAsyncResult result)
		{
			return (StorageDevice)((CompletedResult)result).Value;
		}

		public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
		{
			string path = Path.Combine(root, displayName);
			Directory.CreateDirectory(path);
			return new CompletedResult(new StorageContainer(path), callback, state);
		}

		public StorageContainer EndOpenContainer(IAsyncResult result)
		{
			return (StorageContainer)((CompletedResult)result).Value;
		}

		sealed class CompletedResult : IAsyncResult
		{
			public readonly object Value;

			public CompletedResult(object value, AsyncCallback callback, object state)
			{
				Value = value;
				AsyncState = state;
				AsyncWaitHandle = new ManualResetEvent(true);
				if (callback != null)
				{
					callback(this);
				}
			}

			public object AsyncState { get; }
			public WaitHandle AsyncWaitHandle { get; }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
		}
	}

	public sealed class StorageContainer : IDisposable
	{
		readonly string path;

		internal StorageContainer(string path)
		{
			this.path = path;
		}

		public bool FileExists(string file)
		{
			return File.Exists(Path.Combine(path, file));
		}

		public Stream OpenFile(string file, FileMode fileMode)
		{
			return File.Open(Path.Combine(path, file), fileMode);
		}

		public Stream OpenFile(string file, FileMode fileMode, FileAccess fileAccess)
		{
			return File.Open(Path.Combine(path, file), fileMode, fileAccess);
		}

		public void Dispose()
		{
		}
	}
}
