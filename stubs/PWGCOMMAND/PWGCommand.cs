// STAND-IN: the devices and their driver. It keeps each device's files in memory, by device
// index, and holds no key, so it refuses every unlock and erase key. It is not the real driver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using CommonResources;
using CRCCOMPUTE;

namespace PWGCOMMAND
{
    public enum DEV_TYPE
    {
        PWG3 = 0,
        NONE = 255
    }

    public struct s_DEVICE_INFO
    {
        public string SN;
    }

    public struct s_DEVICE
    {
        public DEV_TYPE Type;
        public s_DEVICE_INFO Info;

        public s_DEVICE(DEV_TYPE Type)
        {
            this.Type = Type;
            Info = new s_DEVICE_INFO { SN = "" };
        }
    }

    public class PWGCommand
    {
        public const int FILE_NOT_FOUND = 65;
        public const int DELETE_NOT_FOUND = 73;
        public const int KEY_REFUSED = 80;

        private const int PROGRESS_MESSAGE = 32769;

        // Keys are the device index and the path, upper case, without the leading backslash.
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private IntPtr messageHandle = IntPtr.Zero;
        private readonly Random random = new Random();

        private static string Key(int DeviceIndex, string path)
        {
            return DeviceIndex + ":" + path.TrimStart('\\').ToUpperInvariant();
        }

        private int Store(int DeviceIndex, string path, byte[] data)
        {
            Report(0);
            files[Key(DeviceIndex, path)] = data;
            Report(2);
            return 0;
        }

        /// <summary>
        /// Sends a transfer's start (0) or end (2) to the window set by SetMessageHandle.
        /// </summary>
        private void Report(int step)
        {
            if (messageHandle != IntPtr.Zero)
                new CommonFunctions().SendMessage(messageHandle, PROGRESS_MESSAGE, (IntPtr)step, IntPtr.Zero);
        }

        public void SetMessageHandle(IntPtr Handle)
        {
            messageHandle = Handle;
        }

        public int UploadFile(int DeviceIndex, string FilePath, byte[] Data, int Length)
        {
            byte[] copy = new byte[Length];
            Array.Copy(Data, copy, Length);
            return Store(DeviceIndex, FilePath, copy);
        }

        public int DownloadFile(int DeviceIndex, string FilePath, ref byte[] Data)
        {
            byte[] stored;
            if (!files.TryGetValue(Key(DeviceIndex, FilePath), out stored))
                return FILE_NOT_FOUND;
            Report(0);
            Data = (byte[])stored.Clone();
            Report(2);
            return 0;
        }

        public int Delete_File(int DeviceIndex, string FilePath)
        {
            return files.Remove(Key(DeviceIndex, FilePath)) ? 0 : DELETE_NOT_FOUND;
        }

        public int File_Exist(int DeviceIndex, string Dir, string FileName)
        {
            return files.ContainsKey(Key(DeviceIndex, Dir + "\\" + FileName)) ? 0 : FILE_NOT_FOUND;
        }

        /// <summary>
        /// The file's CRC-32 in the device's byte order, the reverse of CRCCOMPUTE.CRC32's.
        /// </summary>
        public int File_CRC32(int DeviceIndex, string FilePath, ref uint CRC)
        {
            byte[] stored;
            if (!files.TryGetValue(Key(DeviceIndex, FilePath), out stored))
                return FILE_NOT_FOUND;
            CRC = new CONVERT.Convert().ReverseUInt32(new CRC32().Calculate(stored));
            return 0;
        }

        public int Upload_Language(int DeviceIndex, byte[] Data, string FileName)
        {
            return Store(DeviceIndex, "LANGUAGE\\" + FileName, Data);
        }

        public int Upload_Language(int DeviceIndex, string LocalFile, string LanguageCode)
        {
            return Store(DeviceIndex, "LANGUAGE\\" + LanguageCode + ".LNG", File.ReadAllBytes(LocalFile));
        }

        public int Upload_Datalogging_Language(int DeviceIndex, string LocalFile, string LanguageCode)
        {
            return Store(DeviceIndex, "DATALOG\\" + LanguageCode + ".DLG", File.ReadAllBytes(LocalFile));
        }

        public int Upload_Image(int DeviceIndex, MemoryStream Image, string FileName)
        {
            return Store(DeviceIndex, "IMAGES\\" + FileName, Image.ToArray());
        }

        /// <summary>
        /// Records the start-up language code as the device's file SYSTEM\Startup.dat.
        /// </summary>
        public int Set_Language(int DeviceIndex, byte[] LanguageCode)
        {
            files[Key(DeviceIndex, "SYSTEM\\Startup.dat")] = LanguageCode;
            return 0;
        }

        public int Generate_Signature(int DeviceIndex, long Seed, ref byte[] Signature)
        {
            using (SHA256 sha = SHA256.Create())
                Signature = sha.ComputeHash(BitConverter.GetBytes(Seed));
            return 0;
        }

        public int Get_Unlock_Seed(int DeviceIndex, ref uint Seed)
        {
            Seed = (uint)random.Next();
            return 0;
        }

        public int Unlock_Device(int DeviceIndex, uint Key)
        {
            return KEY_REFUSED;
        }

        /// <summary>
        /// 643 bytes: a 3-byte header and the 640-byte seed.
        /// </summary>
        public int Erase_PWG_GetSeed(int DeviceIndex, ref byte[] Protection)
        {
            Protection = new byte[643];
            random.NextBytes(Protection);
            return 0;
        }

        public int Erase_PWG_SendKey(int DeviceIndex, byte[] Key)
        {
            return KEY_REFUSED;
        }

        public string ErrorText(int Code)
        {
            switch (Code)
            {
                case 0: return "No error";
                case FILE_NOT_FOUND: return "File not found on the device";
                case DELETE_NOT_FOUND: return "No such file to delete on the device";
                case KEY_REFUSED: return "The device refused the key";
                default: return "Device error " + Code;
            }
        }
    }
}
