using System;
using System.IO;
using System.Security.Cryptography;

namespace ECGTools
{
    /// <summary>
    /// Passes every written byte on to the wrapped stream unchanged and keeps a running MD5 of
    /// them. When nothing was written and the wrapped stream can be read, hash() digests its
    /// content instead (a file that was written before and reopened read-only).
    /// </summary>
    public class MacOutputStream : Stream
    {
        private readonly Stream inner;
        private readonly MD5 md5 = MD5.Create();
        private bool written;
        private byte[] digest;

        public MacOutputStream(Stream inner)
        {
            this.inner = inner;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            inner.Write(buffer, offset, count);
            md5.TransformBlock(buffer, offset, count, null, 0);
            written = true;
        }

        /// <summary>
        /// The digest is kept, so it may be asked for again after the wrapped stream is closed.
        /// What was written is flushed, as some callers never close the stream.
        /// </summary>
        public byte[] hash()
        {
            if (digest != null) return digest;
            if (!written && inner.CanRead)
            {
                digest = md5.ComputeHash(inner);
                inner.Dispose();
                return digest;
            }
            if (inner.CanWrite) inner.Flush();
            md5.TransformFinalBlock(new byte[0], 0, 0);
            digest = md5.Hash;
            return digest;
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { return inner.Length; } }
        public override long Position { get { return inner.Position; } set { throw new NotSupportedException(); } }
        public override void Flush() { inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
