using System;
using System.IO;

namespace NorviVo
{
	/// <summary>
	/// Reads another stream without the given characters (for the EBICS hash of order data: CR,
	/// LF and Ctrl-Z are left out). Read only; disposing it disposes the inner stream.
	/// </summary>
	internal class ClassFilteredStream : Stream
	{
		private readonly Stream inner;
		private readonly bool[] filtered = new bool[256];

		internal ClassFilteredStream(Stream inner, string charsToRemove)
		{
			this.inner = inner;
			foreach (char c in charsToRemove)
				filtered[(byte)c] = true;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			byte[] chunk = new byte[count];
			int written = 0;
			while (written == 0)
			{
				int read = inner.Read(chunk, 0, count);
				if (read == 0)
					break;
				for (int i = 0; i < read; i++)
				{
					if (!filtered[chunk[i]])
						buffer[offset + written++] = chunk[i];
				}
			}
			return written;
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
