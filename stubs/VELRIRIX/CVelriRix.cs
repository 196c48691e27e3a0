// STAND-IN: the client of the maker's licence and update server, which can't be reached here.
// It refuses every request; it makes no signature, key or download.
using System;
using System.Collections.Generic;

namespace VELRIRIX
{
    public class CVelriRix
    {
        public const int REFUSED = -3;

        public void SetPackageID(string PackageID)
        {
        }

        public void SetMessageHandle(IntPtr Handle)
        {
        }

        public int GetSignatureSeed(ref long Seed)
        {
            return REFUSED;
        }

        public int ValidateSignature(byte[] Signature)
        {
            return REFUSED;
        }

        public int GetUnlockKey(uint Seed, ref uint Key)
        {
            return REFUSED;
        }

        public int GetEraseKey(string SerialNumber, byte[] Seed, ref byte[] Key)
        {
            return REFUSED;
        }

        public int MakeDownloadList(ref List<s_UPDFILEINFO> FileList, ref string ServerRelease)
        {
            return REFUSED;
        }

        public int DownloadFile(s_UPDFILEINFO FileInfo, ref byte[] Data)
        {
            return REFUSED;
        }

        public string ErrorText(int Code)
        {
            return Code == REFUSED ? "The licence server refused the request" : "Licence server error " + Code;
        }
    }
}
