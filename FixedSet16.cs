/*
 * Keeps up to sixteen ints inline in a value type as a count plus a fixed-size buffer, and
 * compares two sets through == and !=, which defer to Equals.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

//https://docs.unity3d.com/ScriptReference/Unity.Collections.LowLevel.Unsafe.UnsafeUtility.SizeOf_1.html

//https://stackoverflow.com/questions/2748186/converting-between-generics-with-unsafe-code-blocks
//https://stackoverflow.com/questions/78158030/get-field-offset-in-struct

public struct FixedSet16 {
    /// <summary>
    /// Also sizes IntBuffer16 as Capacity*4 bytes, four bytes per int.
    /// </summary>
    public const int Capacity = 16;
    public int Count;
    public IntBuffer16 buffer;

    //the Equals(object) and GetHashCode() methods on value types cause boxing.
    /// https://stackoverflow.com/a/1713626
    public static bool operator ==(FixedSet16 x, FixedSet16 y) {return x.Equals(y);}

    //https://stackoverflow.com/a/20588049
    public static bool operator !=(FixedSet16 x, FixedSet16 y) {return !x.Equals(y);}


    //https://stackoverflow.com/a/51183018
    [StructLayout(LayoutKind.Sequential, Size = Capacity*4)]
    [UnsafeValueType]
    public struct IntBuffer16 {
        /// <summary>
        /// Holds slot 0; the other fifteen slots lie in the space after it that the declared Size
        /// reserves.
        /// </summary>
        public int FixedElementField;

        /// <summary>
        /// Copies this to a local so its address can be taken, then compares all sixteen ints by
        /// offset from FixedElementField; null or any other type returns false.
        /// </summary>
        public override unsafe bool Equals(object obj) {
            if (!(obj is IntBuffer16 other)) return false;
            IntBuffer16 self = this;
            int* x = &self.FixedElementField, y = &other.FixedElementField;
            for (int i = 0; i < Capacity; i++) if (x[i] != y[i]) return false;
            return true;
        }
    }

}
