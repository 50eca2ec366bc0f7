using System;
using System.IO;

namespace PocketSkyView.Tests
{
	/// <summary>A fresh folder under the machine's temp folder, removed with all it holds.</summary>
	public sealed class TempDir : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "psv-" + Guid.NewGuid().ToString("N"));

		public TempDir()
		{
			Directory.CreateDirectory(Path);
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}
}
