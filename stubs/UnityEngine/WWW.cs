// Stand-in for UnityEngine.WWW and AssetBundle: no network; a URL names a file on disk, read over the following frames.
using System;
using System.IO;
using System.Text;

namespace UnityEngine;

public class WWW : IDisposable {
	public static int bytesPerFrame;  // stand-in: bytes read per frame; 0 = the whole file in the next frame

	readonly string url;
	readonly int startFrame;
	byte[] data;
	int read;
	AssetBundle bundle;

	public WWW(string url) {
		this.url = url;
		startFrame = Engine.inFrame ? Time.frameCount : -1;
		Engine.requests.Add(this);
	}
	public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

	public bool isDone { get; private set; }
	public string error { get; private set; }
	public float progress => isDone ? 1f : data == null || data.Length == 0 ? 0f : (float)read / data.Length;
	public byte[] bytes => isDone && error == null ? data : null;
	public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
	public AssetBundle assetBundle => bytes == null ? null : bundle ??= new AssetBundle(data) { name = Path.GetFileNameWithoutExtension(url) };

	public void Dispose() { Engine.requests.Remove(this); data = null; }

	// Called once per frame by Engine.Frame (not in the frame that made the request).
	internal void Advance() {
		if (isDone || startFrame == Time.frameCount) return;
		if (data == null) {
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
				Fail($"cannot fetch {url}: no network in the stand-in");
				return;
			}
			var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
			if (!File.Exists(path)) { Fail("file not found: " + path); return; }
			data = File.ReadAllBytes(path);
		}
		read = bytesPerFrame <= 0 ? data.Length : Math.Min(data.Length, read + bytesPerFrame);
		isDone = read >= data.Length;
	}
	void Fail(string message) { error = message; isDone = true; }
}

public sealed class AssetBundle : Object {
	internal AssetBundle(byte[] bytes) { this.bytes = bytes; }
	public byte[] bytes { get; private set; }  // stand-in: the file's contents
}
