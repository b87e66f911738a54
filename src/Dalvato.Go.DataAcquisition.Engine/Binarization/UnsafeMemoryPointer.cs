using System;

namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Manager of an unsafe memory space, described by an address and a length.
    /// It provides methods to move over the memory space, which automatically update the pointer position.
    /// </summary>
    public class UnsafeMemoryPointer
    {
        /// <summary>
        /// The pointer
        /// </summary>
        private unsafe int* pointer;

        /// <summary>
        /// The size
        /// </summary>
        private int size;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsafeMemoryPointer" /> class.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <param name="size">The size.</param>
        public unsafe UnsafeMemoryPointer(int* pointer, int size)
        {
            this.Pointer = pointer;
            this.Size = size;
        }

        /// <summary>
        /// Gets or sets the pointer.
        /// </summary>
        /// <value>
        /// The pointer.
        /// </value>
        public unsafe int* Pointer
        {
            get { return this.pointer; }
            set { this.pointer = value; }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        /// <summary>
        /// Gets the end.
        /// </summary>
        /// <value>
        /// The end.
        /// </value>
        public unsafe int* End
        {
            // End is null while Pointer is null, so callers can compare against it only once a
            // buffer is attached.
            get { return (this.Pointer != null) ? this.Pointer + this.Size : null; }
        }
        
        /// <summary>
        /// Advances the specified new pointer.
        /// </summary>
        /// <param name="newPointer">The new pointer.</param>
        /// <returns></returns>
        public unsafe bool Advance(int* newPointer)
        {
            bool correct = false;
            if ((newPointer != null) &&
                (this.Pointer != null) &&
                (newPointer >= this.Pointer))
            {
                // Check the new pointer position to be pointing after the current one
                long leap = newPointer - this.Pointer;
                // The leap must be strictly smaller than Size. Landing exactly on End is treated
                // as a failure and parks the cursor at the end.
                if ((leap < this.Size) && (leap < Int32.MaxValue))
                {
                    this.Pointer = newPointer;
                    this.Size -= (int)leap;
                    correct = true;
                }
            }

            // Any rejected move, including a null or backward pointer, leaves the cursor at End
            // with Size 0. Later reads then see no data left.
            if (correct == false)
            {
                this.Pointer = this.Pointer + this.Size;
                this.Size = 0;
            }

            //Done
            return correct;
        }
        
        /// <summary>
        /// Advances the specified size to the current pointer.
        /// </summary>
        /// <param name="leap">The size.</param>
        /// <returns></returns>
        public unsafe bool Advance(int leap)
        {
            bool bFinished = false;
            if (leap <= this.Size)
            {
                // Advance to the position
                this.Pointer = this.Pointer + leap;
                this.Size = this.Size - leap;
                bFinished = true;
            }

            // Check the size still available  
            if (bFinished == false)
            {
                this.Pointer = this.Pointer + this.Size;
                this.Size = 0;
            }

            //Done
            return bFinished;
        }

        /// <summary>
        /// Advances the end.
        /// </summary>
        public void ToEnd()
        {
            // Advancing by the whole remaining Size always ends with Size 0, so the return value
            // carries nothing.
            bool res = Advance(this.Size);
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns></returns>
        public unsafe UnsafeMemoryPointer Copy()
        {
            // The copy points into the same memory but keeps its own position. Advancing one
            // instance does not move the other.
            return new UnsafeMemoryPointer(this.Pointer, this.Size);
        }
    }
}
