/*
 * A type that returns a T from Copy and takes a T in CopyFrom.
 */
namespace JalnotorSoftwareCommon.Interfaces
{
    public interface ICopy<T>
    {
        T Copy();
        void CopyFrom(T o);
    }
}
