using System.Collections.Generic;

namespace MilaZa
{
    /// <summary>
    /// Pool of data packages shared by the receive thread, the send callbacks and the main thread.
    /// Init cuts one array into equal slices, one per package; when the pool is empty Pop makes a
    /// new package with a buffer of its own, since received packages are not handed back.
    /// </summary>
    public class DataPackageMgr
    {
        public static readonly DataPackageMgr Instance = new DataPackageMgr();

        private readonly Stack<DataPackage> mFree = new Stack<DataPackage>();
        private int mMaxLength = DataPackage.DataPackageMaxLength;

        public void Init(int count, int maxLength)
        {
            lock (mFree)
            {
                mMaxLength = maxLength;
                byte[] buffer = new byte[count * maxLength];
                for (int i = 0; i < count; i++)
                {
                    DataPackage pag = new DataPackage();
                    pag.SetBuffer(buffer, i * maxLength, maxLength);
                    pag.Reset();
                    mFree.Push(pag);
                }
            }
        }

        public DataPackage Pop()
        {
            lock (mFree)
            {
                if (mFree.Count > 0)
                {
                    return mFree.Pop();
                }
            }
            DataPackage pag = new DataPackage();
            pag.SetBuffer(new byte[mMaxLength], 0, mMaxLength);
            pag.Reset();
            return pag;
        }

        public void Push(DataPackage pag)
        {
            pag.Reset();
            lock (mFree)
            {
                if (!mFree.Contains(pag))
                {
                    mFree.Push(pag);
                }
            }
        }
    }
}
