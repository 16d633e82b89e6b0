/*
 * Reads attached hardware through WMI. GetUSBDevices turns every Win32_USBHub instance into an
 * immutable USBDeviceInfo. GetAvailableDisks follows the WMI association chain from each physical
 * disk to its partitions, and from each partition to its logical disks. It then re-reads the
 * matching Win32_LogicalDisk row, giving one DiskDrive per lettered volume. Each DiskDrive joins
 * disk-level fields with volume-level ones. The two methods share no state and can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Management.Instrumentation;
using System.Windows.Forms;

namespace TransferApplication.Helpers
{
    public class USBDeviceInfo
    {
        /// <summary>
        /// The setters are private, so the three values are fixed once this constructor has run.
        /// </summary>
        public USBDeviceInfo(string deviceID, string pnpDeviceID, string description)
        {
            this.DeviceID = deviceID;
            this.PnpDeviceID = pnpDeviceID;
            this.Description = description;
        }
        public string DeviceID { get; private set; }
        public string PnpDeviceID { get; private set; }
        public string Description { get; private set; }
    }
    public class DiskDrive
    {
        /// <summary>
        /// MediaType and InterfaceType come from the physical disk, the other fields from the
        /// volume. A disk with two lettered partitions therefore yields two objects that share
        /// those two values.
        /// </summary>
        public string MediaType;
        public string DriveLetter;
        public string InterfaceType;
        public string VolumeName;
        /// <summary>
        /// Size and Freespace are the byte counts Win32_LogicalDisk reports.
        /// </summary>
        public UInt64 Size;
        public UInt64 Freespace;

        public static List<USBDeviceInfo> GetUSBDevices()
        {
            List<USBDeviceInfo> devices = new List<USBDeviceInfo>();
            ManagementObjectCollection collection;
            // Only the searcher is disposed here; the collection it returned stays usable and is
            // disposed after the loop.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"Select * From Win32_USBHub"))
                collection = searcher.Get();

            foreach (ManagementObject device in collection)
            {
                // A property with no value comes back as null, which the string cast passes
                // through instead of failing.
                devices.Add(new USBDeviceInfo(
                (string)device.GetPropertyValue("DeviceID"),
                (string)device.GetPropertyValue("PNPDeviceID"),
                (string)device.GetPropertyValue("Description")
                ));
            }
            collection.Dispose();
            return devices;
        }

        public static List<DiskDrive> GetAvailableDisks()
        {
            List<DiskDrive> saveDriveInfo = new List<DiskDrive>();
            ManagementObjectSearcher searcher =
                  new ManagementObjectSearcher("select DeviceID, MediaType,InterfaceType from Win32_DiskDrive");

            // Only the three selected properties can be read from each disk object below.
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                // The doubled braces escape String.Format, so the WQL text gets literal braces
                // around the disk reference.
                ManagementObjectCollection partitions = new ManagementObjectSearcher(
                     String.Format("associators of {{Win32_DiskDrive.DeviceID='{0}'}} " +
                                   "where AssocClass = Win32_DiskDriveToDiskPartition", wmi_HD["DeviceID"])).Get();

                foreach (ManagementObject partition in partitions)
                {
                    if (partition != null)
                    {
                        // This second association hop maps a partition to the logical disk (drive
                        // letter) it backs.
                        ManagementObjectCollection logicalDrives = new ManagementObjectSearcher(
                            String.Format("associators of {{Win32_DiskPartition.DeviceID='{0}'}} " +
                                          "where AssocClass= Win32_LogicalDiskToPartition", partition["DeviceID"])).Get();
                        foreach (ManagementObject logicalDrive in logicalDrives)
                        {
                            if (logicalDrive != null)
                            {
                                // The association result is re-queried by Name to read Freespace,
                                // Size and VolumeName for that volume.
                                ManagementObjectSearcher logicalDriveInfo = new ManagementObjectSearcher(
                                   String.Format("select * from Win32_LogicalDisk where Name='{0}'", logicalDrive["Name"]));

                                ManagementObjectCollection.ManagementObjectEnumerator logicalDiskEnumerator = logicalDriveInfo.Get().GetEnumerator();
                                // Only the first matching row is used.
                                logicalDiskEnumerator.MoveNext();
                                ManagementObject logicalDisk = logicalDiskEnumerator.Current as ManagementObject;

                                DiskDrive drive = new DiskDrive();
                                // Each property read here must have a value, because ToString on a
                                // missing one throws and nothing in this method catches it.
                                drive.MediaType = wmi_HD["MediaType"].ToString();
                                drive.DriveLetter = logicalDisk["DeviceID"].ToString();
                                drive.Freespace = (UInt64)logicalDisk["Freespace"];
                                drive.Size = (UInt64)logicalDisk["Size"];
                                drive.InterfaceType = wmi_HD["InterfaceType"].ToString();
                                drive.VolumeName = logicalDisk["VolumeName"].ToString();

                                saveDriveInfo.Add(drive);
                            }
                        }
                    }
                }
            }
            return saveDriveInfo;
        }
    }
}
