/*
 * Models a position in a file of fixed size that is written cyclically, as a wrap count
 * (Iteration) plus an offset inside the file (Pointer). Adding an offset moves the offset modulo
 * the file size and raises the wrap count by the number of wraps. Positions are ordered by
 * Iteration first and then by Pointer, and subtraction gives the linear distance between two
 * positions. The block helpers round a position to block boundaries without moving it into a later
 * wrap.
 */
using System;
using System.IO;
using Dalvato.Go.Common.Exceptions;

namespace Dalvato.Go.Persistence.Common {
  public struct CyclicFilePointer : IComparable<CyclicFilePointer>, IEquatable<CyclicFilePointer>, ICloneable {
    private readonly int _fileSize;

    private int _iteration;
    private int _pointer;

    /// <summary>
    /// The sum is built on a copy, so the operand keeps its value. Negative offsets are rejected by
    /// Add.
    /// </summary>
    public static CyclicFilePointer operator + (CyclicFilePointer filePointer, int offset) {
      return filePointer.Copy().Add(offset);
    }

    public static bool operator == (CyclicFilePointer a, CyclicFilePointer b) {
      return a.Equals(b);
    }

    public static bool operator > (CyclicFilePointer a, CyclicFilePointer b) {
      return a.CompareTo(b) > 0;
    }

    public static bool operator >= (CyclicFilePointer a, CyclicFilePointer b) {
      return a.CompareTo(b) >= 0;
    }

    public static CyclicFilePointer operator ++ (CyclicFilePointer a) {
      return a + 1;
    }

    public static bool operator != (CyclicFilePointer a, CyclicFilePointer b) {
      return !a.Equals(b);
    }

    public static bool operator < (CyclicFilePointer a, CyclicFilePointer b) {
      return a.CompareTo(b) < 0;
    }

    public static bool operator <= (CyclicFilePointer a, CyclicFilePointer b) {
      return a.CompareTo(b) <= 0;
    }

    public static int operator - (CyclicFilePointer a, CyclicFilePointer b) {
      if (a.FileSize != b.FileSize) {
        throw new PersistenceLayerException("CyclicFilePointer operator- cannot subtract two file pointers with different Dimension.");
      }

      // Example with size 100: a at (iteration 2, pointer 10) minus b at (iteration 1, pointer 90)
      // gives 1*100 + (10-90) = 20.
      return (a.Iteration - b.Iteration) * a.FileSize + (a.Pointer - b.Pointer);
    }

    public static CyclicFilePointer Average(CyclicFilePointer a, CyclicFilePointer b) {
      if (a < b) {
        // Example with size 100: a=(0,90) and b=(1,10) give a distance of 20, so the result is
        // a+10, which is (1,0). Halving rounds down, so the result is never beyond the midpoint.
        return a.Copy() + (b - a) / 2;
      }
      return b.Copy() + (a - b) / 2;
    }

    public CyclicFilePointer(int fileSize) {
      if (fileSize <= 0) {
        throw new ArgumentOutOfRangeException("fileSize", "File size must be positive");
      }
      _fileSize = fileSize;
      _iteration = 0;
      _pointer = 0;
    }

    public CyclicFilePointer(int fileSize, int iteration, int pointer) {
      if (fileSize <= 0 ||
          iteration < 0 ||
          pointer < 0) {
        throw new ArgumentOutOfRangeException("fileSize", "File size must be positive, Iteration and Pointer must be non-negative.");
      }
      _fileSize = fileSize;
      _iteration = iteration;
      _pointer = pointer;
    }

    public int FileSize {
      get {
        return _fileSize;
      }
    }

    public int Iteration {
      get {
        return _iteration;
      }
      private set {
        _iteration = value;
      }
    }

    public int Pointer {
      get {
        return _pointer;
      }
      private set {
        _pointer = value;
      }
    }

    #region Finished overriding methods

    /// <summary>
    /// An argument that is not a CyclicFilePointer, null included, raises ApplicationException
    /// instead of returning false.
    /// </summary>
    public override bool Equals(object other) {
      if (!(other is CyclicFilePointer)) {
        throw new ApplicationException(string.Format("CyclicFilePointer.Equals(Object) - other has to be of the {0} type", typeof(CyclicFilePointer).Name));
      }

      return Equals((CyclicFilePointer)other);
    }

    public override int GetHashCode() {
      // Only Pointer is hashed. Equal values share a Pointer, so they still hash alike.
      return Pointer;
    }

    #endregion

    #region Finished custom methods

    public CyclicFilePointer ToBlockBase(int blockSize) {
      // Integer division rounds down to a multiple of blockSize, e.g. block 32 and pointer 97 give
      // 96. A blockSize of zero throws DivideByZeroException.
      int pointer = (Pointer / blockSize) * blockSize;
      return new CyclicFilePointer(FileSize, Iteration, pointer);
    }

    public CyclicFilePointer ToBlockEnd(int blockSize) {
      CyclicFilePointer pointer = ToBlockBase(blockSize) + (blockSize - 1);
      // Example with size 100, block 32 and pointer 97: base 96 plus 31 wraps to the next
      // iteration at 27, so the end is clamped to pointer 99 in the current iteration.
      if (pointer.Iteration > Iteration) {
        return ToFileEnd();
      }
      return pointer;
    }

    public CyclicFilePointer ToFileEnd() {
      return new CyclicFilePointer(FileSize, Iteration, FileSize - 1);
    }

    /// <summary>
    /// After the last block of a wrap, this lands on pointer 0 of the next iteration.
    /// </summary>
    public CyclicFilePointer ToNextBlockBase(int blockSize) {
      return ToBlockEnd(blockSize) + 1;
    }

    public override string ToString() {
      return string.Format("{0} ({1})", Pointer, Iteration);
    }

    #endregion

    #region ICloneable members

    public object Clone() {
      // The private setters are reachable here because the initializer runs inside the struct.
      return new CyclicFilePointer(FileSize) { Pointer = Pointer, Iteration = Iteration };
    }

    #endregion

    #region IComparable<CyclicFilePointer> members

    public int CompareTo(CyclicFilePointer other) {
      if (FileSize != other.FileSize) {
        throw new PersistenceLayerException("CyclicFilePointer.CompareTo(CyclicFilePointer) - Cannot compare two pointer for files with different sizes");
      }

      // The offsets are compared only within the same wrap. Otherwise the wrap count alone
      // decides.
      if (Iteration == other.Iteration) {
        return Math.Sign(Pointer - other.Pointer);
      }

      return Math.Sign(Iteration - other.Iteration);
    }

    #endregion

    #region IEquatable<CyclicFilePointer> members

    public bool Equals(CyclicFilePointer other) {
      return (FileSize == other.FileSize) &&
             (Iteration == other.Iteration) &&
             (Pointer == other.Pointer);
    }

    #endregion

    #region Finished private methods

    private CyclicFilePointer Add(int offset) {
      if (offset < 0) {
        throw new ArgumentOutOfRangeException("offset", string.Format("Offset must be non-negative ({0} was passed)", offset));
      }

      // Example with size 100: pointer 95 plus 10 gives 105, so Iteration grows by 1 and Pointer
      // becomes 5.
      if (Pointer + offset > FileSize - 1) {
        Iteration += (Pointer + offset) / FileSize;
      }

      Pointer = (Pointer + offset) % FileSize;
      // Add changes the instance it runs on, which is why callers run it on a Copy.
      return this;
    }

    private CyclicFilePointer Copy() {
      return (CyclicFilePointer)Clone();
    }

    #endregion
  }
}
