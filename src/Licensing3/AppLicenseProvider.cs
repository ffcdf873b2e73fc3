using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using StringTable = Resources3.StringTable;

namespace Licensing3
{
    internal partial class AppLicenseProvider : LicenseProvider
    {
        private uint keyVersion = 1u;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppLicenseProvider()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ComputeLicenseKey(bool useHardware)
        {
            if (useHardware)
            {
                ComputeHardwareKey();
            }
            string key = StringTable.DecodeString(10104);
            // The prefix is part of the hashed input, so with a non-empty keyPrefix the key for
            // useHardware true differs from the one for false.
            if (useHardware && keyPrefix.Length > 0)
            {
                key = keyPrefix + key;
            }
            key = Digest(key);
            byte[] bytes = Encoding.Unicode.GetBytes(key);
            key = "";
            // Encoding.Unicode gives two little-endian bytes per char, so these 16 bytes cover
            // only the first 8 characters of the digest, low byte then high byte. A digest
            // starting "AB" yields 0x41, 0x00, 0x42, 0x00. A digest shorter than 8 characters
            // makes bytes[i] throw.
            for (int i = 0; i < 16; i++)
            {
                key += bytes[i].ToString(StringTable.DecodeString(10092));
            }
            key = StringTable.DecodeString(10108) + key + StringTable.DecodeString(10112);
            // Each Insert index already counts the separators added before it, so the four calls
            // must run in this order. The string must be at least 24 characters long before the
            // last call or Insert throws ArgumentOutOfRangeException.
            key = key.Insert(9, StringTable.DecodeString(544));
            key = key.Insert(14, StringTable.DecodeString(544));
            key = key.Insert(19, StringTable.DecodeString(544));
            key = key.Insert(24, StringTable.DecodeString(544));
            if (useHardware)
            {
                // Only the hardware-bound variant is remembered; calls with useHardware false
                // leave currentLicenseKey as it was.
                currentLicenseKey = key;
            }
            return key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ComputeHardwareKey()
        {
            string hardwareKey = "";
            // An override is used only when it has at least 29 characters; a null or shorter one
            // falls through to the hardware lookups.
            if (hardwareIdOverride != null && hardwareIdOverride.Length >= 29)
            {
                hardwareKey = hardwareIdOverride;
            }
            else
            {
                // Each source is tried only if the one before it throws. When all three throw, the
                // key comes from the suffix and prefix alone and is the same on every such
                // machine.
                try
                {
                    hardwareKey = GetBaseBoardId();
                }
                catch
                {
                    try
                    {
                        hardwareKey = GetPhysicalDiskSerial();
                    }
                    catch
                    {
                        try
                        {
                            hardwareKey = GetBiosSerialNumber();
                        }
                        catch
                        {
                            hardwareKey = "";
                        }
                    }
                }
            }
            // The suffix and the prefix are both hashed in, so changing either changes every
            // hardware key already derived.
            hardwareKey += StringTable.DecodeString(10116);
            if (keyPrefix.Length > 0)
            {
                hardwareKey = keyPrefix + hardwareKey;
            }
            hardwareKey = Digest(hardwareKey);
            byte[] bytes = Encoding.Unicode.GetBytes(hardwareKey);
            hardwareKey = "";
            // This formatting must match ComputeLicenseKey step for step so both keys share one
            // layout.
            for (int i = 0; i < 16; i++)
            {
                hardwareKey += bytes[i].ToString(StringTable.DecodeString(10092));
            }
            hardwareKey = StringTable.DecodeString(10108) + hardwareKey + StringTable.DecodeString(10112);
            hardwareKey = hardwareKey.Insert(9, StringTable.DecodeString(544));
            hardwareKey = hardwareKey.Insert(14, StringTable.DecodeString(544));
            hardwareKey = hardwareKey.Insert(19, StringTable.DecodeString(544));
            hardwareKey = hardwareKey.Insert(24, StringTable.DecodeString(544));
            return hardwareKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ComputeKeyedHash(string store, string name, string text)
        {
            // Any failure returns 0, the same value as writing empty text, so callers cannot tell
            // the two apart.
            try
            {
                return ComputeKeyedHashNative(text, store, name);
            }
            catch
            {
                return 0u;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string TryReadTextFromNativeStore(string store, string name)
        {
            // A missing or unreadable entry gives "" instead of an exception.
            try
            {
                return ReadTextFromNativeStore(store, name);
            }
            catch
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SignatureVerifier CreateVerifier(string xml, int keySize)
        {
            SignatureVerifier verifier = new SignatureVerifier(keySize);
            verifier.FromXmlString(xml);
            return verifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySignature(SignatureVerifier verifier, byte[] data, byte[] signature)
        {
            return verifier.Verify(data, signature);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte[] ReadAllBytes(string path)
        {
            byte[] buffer;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int offset = 0;
                int remaining = (int)stream.Length;
                buffer = new byte[remaining];
                // Read may return fewer bytes than requested, so it is repeated until the buffer
                // is full.
                while (remaining > 0)
                {
                    int read = stream.Read(buffer, offset, remaining);
                    offset += read;
                    remaining -= read;
                }
            }
            return buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAllBytes(string path, byte[] data)
        {
            // FileMode.Create truncates an existing file, so a shorter write leaves no old bytes
            // behind. FileShare.Read lets readers open the file meanwhile.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadTextFromNativeStore(string store, string name)
        {
            uint handle = NativeCreateFile(store + StringTable.DecodeString(2760) + name, readAccess, 1u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
            // uint.MaxValue is the all-ones invalid handle value returned when the open fails.
            if (handle != uint.MaxValue)
            {
                // The whole entry is read into one buffer sized from the reported length.
                uint size = NativeGetFileSize(handle, IntPtr.Zero);
                byte[] buffer = new byte[size];
                uint read = 0u;
                NativeReadFile(handle, buffer, size, ref read, IntPtr.Zero);
                NativeCloseHandle(handle);
                // ASCII decoding maps every byte above 0x7F to '?', so only plain ASCII content
                // round-trips.
                return Encoding.ASCII.GetString(buffer, 0, buffer.Length);
            }
            // The message carries only the store; TryReadTextFromNativeStore turns this into "".
            throw new Exception(store);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static uint ComputeKeyedHashNative(string text, string store, string name)
        {
            // Non-ASCII characters become '?' before they are written.
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            uint written = 0u;
            uint handle = NativeCreateFile(store + StringTable.DecodeString(2760) + name, writeAccess, 2u, IntPtr.Zero, 2u, 0u, IntPtr.Zero);
            bool succeeded = NativeWriteFile(handle, bytes, (uint)bytes.Length, ref written, IntPtr.Zero);
            // The handle is closed before the result is checked, so it is released on both paths.
            NativeCloseHandle(handle);
            if (!succeeded)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            // The returned value is the number of bytes written.
            return written;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBiosSerialNumber()
        {
            // The loaded flag is set even after a failure, so WMI is queried at most once per
            // process and a failed query is never retried.
            if (!biosSerialLoaded)
            {
                try
                {
                    string serial = string.Empty;
                    ManagementClass management = new ManagementClass(StringTable.DecodeString(10120));
                    ManagementObjectCollection instances = management.GetInstances();
                    foreach (ManagementObject instance in instances)
                    {
                        // The first instance with a non-empty value wins. An instance whose value
                        // is null throws in ToString, is skipped, and the search goes on.
                        if (serial == string.Empty)
                        {
                            try
                            {
                                serial = instance.Properties[StringTable.DecodeString(10124)].Value.ToString();
                                if (serial.Length > 0)
                                {
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    biosSerial = serial;
                }
                catch
                {
                }
                biosSerialLoaded = true;
            }
            if (biosSerial == string.Empty)
            {
                biosSerial = "";
            }
            return biosSerial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBaseBoardId()
        {
            if (!baseBoardLoaded)
            {
                // The flag is set before querying, so a failing query is never retried.
                baseBoardLoaded = true;
                try
                {
                    ManagementObjectCollection instances = GetWmiInstances(StringTable.DecodeString(10128));
                    // Each value comes from the first instance, and they are joined in this order.
                    // A missing value adds nothing, and reordering them changes the hardware key.
                    baseBoardId = GetFirstPropertyValue(instances, StringTable.DecodeString(10132))
                        + GetFirstPropertyValue(instances, StringTable.DecodeString(10136))
                        + GetFirstPropertyValue(instances, StringTable.DecodeString(10140));
                }
                catch
                {
                }
                if (baseBoardId == string.Empty)
                {
                    baseBoardId = "";
                }
            }
            return baseBoardId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMacAddressFallback()
        {
            if (!macAddressLoaded)
            {
                try
                {
                    // The hex string takes precedence; WMI adapters are consulted only when it is
                    // empty.
                    string address = ReadSmbiosUuidHex();
                    if (address.Length == 0)
                    {
                        address = string.Empty;
                        ManagementClass management = new ManagementClass(StringTable.DecodeString(10144));
                        ManagementObjectCollection instances = management.GetInstances();
                        foreach (ManagementObject instance in instances)
                        {
                            if (address != string.Empty)
                            {
                                break;
                            }
                            try
                            {
                                // An instance counts only if its flag property is true and its
                                // address is non-empty. The address is upper-cased and stripped of
                                // separators, and the first match stops the loop.
                                if (instance[StringTable.DecodeString(10148)] != null
                                    && (bool)instance[StringTable.DecodeString(10148)]
                                    && instance[StringTable.DecodeString(10152)] != null
                                    && instance[StringTable.DecodeString(10152)].ToString().Length > 0)
                                {
                                    address = instance[StringTable.DecodeString(10152)].ToString().ToUpper();
                                    address = address.Replace(StringTable.DecodeString(2760), "");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    macAddress = address;
                }
                catch
                {
                }
                macAddressLoaded = true;
            }
            if (macAddress == string.Empty)
            {
                macAddress = "";
            }
            return macAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetNetworkAdapterId()
        {
            if (!networkAdapterLoaded)
            {
                try
                {
                    List<string> knownAddresses = new List<string>();
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.DecodeString(10156));
                    foreach (ManagementObject adapter in searcher.Get())
                    {
                        // An adapter with a null property throws here and sends the whole lookup
                        // to GetMacAddressFallback.
                        if (adapter[StringTable.DecodeString(10160)].ToString().Contains(StringTable.DecodeString(10164)))
                        {
                            // Separators are removed so the value can be compared with
                            // PhysicalAddress.ToString, which yields hex digits with none. The
                            // comparison is case-sensitive.
                            string known = adapter[StringTable.DecodeString(10168)].ToString().Replace(StringTable.DecodeString(2760), "");
                            knownAddresses.Add(known);
                        }
                    }

                    string bestAddress = "";
                    int bestIndex = int.MaxValue;
                    foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                            || networkInterface.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx
                            || networkInterface.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT)
                        {
                            if (networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                            {
                                string address = networkInterface.GetPhysicalAddress().ToString();
                                if (knownAddresses.Contains(address))
                                {
                                    IPv4InterfaceProperties properties = networkInterface.GetIPProperties().GetIPv4Properties();
                                    // The interface with the lowest IPv4 index wins, so the choice
                                    // does not depend on enumeration order.
                                    if (properties != null && properties.Index < bestIndex)
                                    {
                                        bestIndex = properties.Index;
                                        bestAddress = address;
                                    }
                                }
                            }
                        }
                    }

                    if (bestAddress.Length > 0)
                    {
                        string formatted = "";
                        // The address is split into two-character pairs joined by the separator.
                        // "001122AABBCC" gives six pairs and five separators; an odd trailing
                        // character is dropped.
                        for (int i = 0; i < bestAddress.Length / 2; i++)
                        {
                            if (i > 0)
                            {
                                formatted += StringTable.DecodeString(544);
                            }
                            formatted += bestAddress.Substring(i * 2, 2);
                        }
                        networkAdapterId = formatted;
                    }
                    else
                    {
                        networkAdapterId = GetMacAddressFallback();
                    }
                }
                catch
                {
                    networkAdapterId = GetMacAddressFallback();
                }
                // The flag is set only after the lookup or its fallback has finished.
                networkAdapterLoaded = true;
                if (networkAdapterId == string.Empty)
                {
                    networkAdapterId = "";
                }
            }
            return networkAdapterId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string QueryWmiProperty(string className, string propertyName)
        {
            string value = "";
            try
            {
                ManagementClass management = new ManagementClass(className);
                ManagementObjectCollection instances = management.GetInstances();
                foreach (ManagementObject instance in instances)
                {
                    // The first instance whose property is non-null wins, even if its value is
                    // empty. A null property throws, is caught, and the next instance is tried.
                    if (value == "")
                    {
                        try
                        {
                            value = instance[propertyName].ToString();
                            break;
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                }
            }
            catch
            {
                value = "";
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetFirstPropertyValue(ManagementObjectCollection instances, string propertyName)
        {
            string value = "";
            try
            {
                foreach (ManagementObject instance in instances)
                {
                    // Same rule as QueryWmiProperty: the first non-null value wins even when
                    // empty, and null values are skipped.
                    if (value == "")
                    {
                        try
                        {
                            value = instance[propertyName].ToString();
                            break;
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                }
            }
            catch
            {
                value = "";
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ManagementObjectCollection GetWmiInstances(string className)
        {
            ManagementClass management = new ManagementClass(className);
            ManagementObjectCollection instances = management.GetInstances();
            return instances;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSystemInfoId()
        {
            if (!systemInfoLoaded)
            {
                try
                {
                    // The flag is set before querying, so a failure is cached as "" and never
                    // retried.
                    systemInfoLoaded = true;
                    ManagementObjectCollection instances = GetWmiInstances(StringTable.DecodeString(10172));
                    // The four values are joined in this order, each from the first instance with
                    // a non-null value; reordering them changes the result.
                    systemInfoId = GetFirstPropertyValue(instances, StringTable.DecodeString(10136))
                        + GetFirstPropertyValue(instances, StringTable.DecodeString(10176))
                        + GetFirstPropertyValue(instances, StringTable.DecodeString(10180))
                        + GetFirstPropertyValue(instances, StringTable.DecodeString(8916));
                }
                catch
                {
                    systemInfoId = "";
                }
            }
            return systemInfoId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCachedWmiValue()
        {
            if (!cachedWmiLoaded)
            {
                try
                {
                    cachedWmiLoaded = true;
                    cachedWmiValue = QueryWmiProperty(StringTable.DecodeString(10184), StringTable.DecodeString(10140));
                }
                catch
                {
                    cachedWmiValue = "";
                }
            }
            return cachedWmiValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetPhysicalDiskSerial()
        {
            if (diskSerialLoaded)
            {
                return diskSerial;
            }
            diskSerialLoaded = true;
            diskSerial = "";
            try
            {
                ArrayList deviceIds = new ArrayList();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.DecodeString(10188));
                foreach (ManagementObject disk in searcher.Get())
                {
                    // Only disks that have a device ID and whose second property is neither
                    // excluded value are considered.
                    if (disk[StringTable.DecodeString(10192)] != null
                        && disk[StringTable.DecodeString(10196)] != null
                        && disk[StringTable.DecodeString(10196)].ToString() != StringTable.DecodeString(10200)
                        && disk[StringTable.DecodeString(10196)].ToString() != StringTable.DecodeString(10204))
                    {
                        deviceIds.Add(disk[StringTable.DecodeString(10192)].ToString());
                    }
                }
                searcher = new ManagementObjectSearcher(StringTable.DecodeString(10208));
                ManagementObjectCollection media = searcher.Get();
                // Disks are tried in query order. For each disk the first media entry with a
                // matching tag decides: a blank serial, or one starting with character 31, moves
                // on to the next disk.
                foreach (string deviceId in deviceIds)
                {
                    foreach (ManagementObject medium in media)
                    {
                        if (medium[StringTable.DecodeString(10212)] != null)
                        {
                            string tag = medium[StringTable.DecodeString(10212)].ToString();
                            if (tag == deviceId && medium[StringTable.DecodeString(10140)] != null)
                            {
                                object serial = medium[StringTable.DecodeString(10140)];
                                if (serial == null || serial.ToString() == string.Empty || serial.ToString()[0] == Convert.ToChar(31))
                                {
                                    break;
                                }
                                // Trim removes padding, so padded and unpadded serials give the
                                // same key.
                                diskSerial = serial.ToString().Trim();
                                return diskSerial;
                            }
                        }
                    }
                }
            }
            catch
            {
                diskSerial = "";
            }
            // Reaching this point means no usable serial, and the cached diskSerial is "" as well.
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDiskModelName()
        {
            if (diskModelLoaded)
            {
                return diskModel;
            }
            diskModelLoaded = true;
            diskModel = "";
            try
            {
                ArrayList deviceIds = new ArrayList();
                Dictionary<string, string> models = new Dictionary<string, string>();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.DecodeString(10188));
                foreach (ManagementObject disk in searcher.Get())
                {
                    if (disk[StringTable.DecodeString(10192)] != null
                        && disk[StringTable.DecodeString(10196)] != null
                        && disk[StringTable.DecodeString(10196)].ToString() != StringTable.DecodeString(10200)
                        && disk[StringTable.DecodeString(10196)].ToString() != StringTable.DecodeString(10204))
                    {
                        deviceIds.Add(disk[StringTable.DecodeString(10192)].ToString());
                        if (disk[StringTable.DecodeString(10140)] != null && disk[StringTable.DecodeString(10140)].ToString().Trim().Length > 0)
                        {
                            // A repeated device ID overwrites the earlier model. Blank models are
                            // never stored, so such disks are passed over below.
                            models[disk[StringTable.DecodeString(10192)].ToString()] = disk[StringTable.DecodeString(10140)].ToString().Trim();
                        }
                    }
                }
                searcher = new ManagementObjectSearcher(StringTable.DecodeString(10208));
                ManagementObjectCollection media = searcher.Get();
                foreach (string deviceId in deviceIds)
                {
                    foreach (ManagementObject medium in media)
                    {
                        if (medium[StringTable.DecodeString(10212)] != null)
                        {
                            string tag = medium[StringTable.DecodeString(10212)].ToString();
                            if (tag == deviceId && models.ContainsKey(tag))
                            {
                                diskModel = models[tag];
                                return diskModel;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSystemDeviceName()
        {
            if (!systemDeviceLoaded)
            {
                systemDeviceLoaded = true;
                try
                {
                    string name = string.Empty;
                    ManagementClass management = new ManagementClass(StringTable.DecodeString(10216));
                    ManagementObjectCollection instances = management.GetInstances();
                    foreach (ManagementObject instance in instances)
                    {
                        try
                        {
                            if (name == string.Empty
                                && instance.Properties[StringTable.DecodeString(10220)] != null
                                && instance.Properties[StringTable.DecodeString(10220)].Value != null)
                            {
                                name = instance.Properties[StringTable.DecodeString(10220)].Value.ToString();
                                // A name is cleared so the search goes on to the next instance if
                                // it contains the excluded text or comes from an instance with
                                // either excluded property value.
                                if (name.Length > 0 && name.IndexOf(StringTable.DecodeString(10224)) >= 0)
                                {
                                    name = "";
                                }
                                if (instance.Properties[StringTable.DecodeString(10196)] != null
                                    && instance.Properties[StringTable.DecodeString(10196)].Value != null)
                                {
                                    if (instance.Properties[StringTable.DecodeString(10196)].Value.ToString() == StringTable.DecodeString(10200))
                                    {
                                        name = "";
                                    }
                                    if (instance.Properties[StringTable.DecodeString(10196)].Value.ToString() == StringTable.DecodeString(10204))
                                    {
                                        name = "";
                                    }
                                }
                                if (name.Length > 0)
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (name == string.Empty)
                    {
                        name = "";
                    }
                    systemDeviceName = name;
                    if (systemDeviceName.Length > 0)
                    {
                        // Only the text after the last backslash is kept, so "A\B\C" becomes "C".
                        // A name with no backslash is kept whole.
                        string[] parts = systemDeviceName.Split(new char[] { '\\' });
                        systemDeviceName = parts[parts.Length - 1];
                    }
                }
                catch
                {
                    systemDeviceName = "";
                }
            }
            return systemDeviceName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadSmbiosUuidHex()
        {
            string hex = string.Empty;
            try
            {
                // The first call uses a buffer the size of one FileRecord.
                long size = Marshal.SizeOf(typeof(FileRecord));
                IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(size));
                int result = NativeGetAdaptersInfo(buffer, ref size);
                // On result 111 the buffer is grown to the size written back into size, and the
                // call is repeated once. Any other nonzero result leaves hex empty.
                if (result == 111)
                {
                    buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
                    result = NativeGetAdaptersInfo(buffer, ref size);
                }
                if (result == 0)
                {
                    FileRecord record = (FileRecord)Marshal.PtrToStructure(buffer, typeof(FileRecord));
                    // Only the first record.Size bytes of Header are formatted, one entry per
                    // byte.
                    for (int i = 0; i < record.Size; i++)
                    {
                        hex += record.Header[i].ToString(StringTable.DecodeString(10092));
                    }
                    Marshal.FreeHGlobal(buffer);
                }
                else
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            catch
            {
            }
            if (hex == string.Empty)
            {
                hex = "";
            }
            return hex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRevoked()
        {
            return false;
        }

        /// <summary>
        /// Grants a licence while IsAvailable() holds and IsRevoked() does not; otherwise refuses
        /// with a LicenseException where exceptions are allowed, or null. It makes no key,
        /// computes no hardware id and starts no timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (IsAvailable() && !IsRevoked())
            {
                return new GrantedLicense();
            }
            if (allowExceptions)
            {
                throw new LicenseException(type, instance);
            }
            return null;
        }

        /// <summary>
        /// Hex digest (SHA-256, upper case) of the string's Unicode bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Digest(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.Unicode.GetBytes(text));
                StringBuilder digest = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    digest.Append(b.ToString("X2"));
                }
                return digest.ToString();
            }
        }

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint NativeCreateFile(string fileName, uint access, uint share, IntPtr security, uint disposition, uint flags, IntPtr template);

        [DllImport("kernel32.dll", EntryPoint = "GetFileSize", SetLastError = true)]
        private static extern uint NativeGetFileSize(uint handle, IntPtr sizeHigh);

        [DllImport("kernel32.dll", EntryPoint = "ReadFile", SetLastError = true)]
        private static extern bool NativeReadFile(uint handle, byte[] buffer, uint count, ref uint read, IntPtr overlapped);

        [DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool NativeWriteFile(uint handle, byte[] buffer, uint count, ref uint written, IntPtr overlapped);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool NativeCloseHandle(uint handle);

        [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo")]
        private static extern int NativeGetAdaptersInfo(IntPtr adapterInfo, ref long size);

        /// <summary>
        /// GENERIC_READ and GENERIC_WRITE.
        /// </summary>
        private const uint readAccess = 0x80000000u;

        private const uint writeAccess = 0x40000000u;

        private static string keyPrefix = "";

        private static string hardwareIdOverride;

        private static string currentLicenseKey;

        private static string baseBoardId = "";

        private static bool baseBoardLoaded;

        private static string biosSerial = "";

        private static bool biosSerialLoaded;

        private static string cachedWmiValue = "";

        private static bool cachedWmiLoaded;

        private static string diskModel = "";

        private static bool diskModelLoaded;

        private static string diskSerial = "";

        private static bool diskSerialLoaded;

        private static string macAddress = "";

        private static bool macAddressLoaded;

        private static string networkAdapterId = "";

        private static bool networkAdapterLoaded;

        private static string systemDeviceName = "";

        private static bool systemDeviceLoaded;

        private static string systemInfoId = "";

        private static bool systemInfoLoaded;

        /// <summary>
        /// The licence GetLicense grants; it carries no key.
        /// </summary>
        private class GrantedLicense : License
        {
            public override string LicenseKey
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return string.Empty;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void Dispose()
            {
            }
        }
    }
}
