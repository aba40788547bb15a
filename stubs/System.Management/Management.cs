// Stand-in for the framework's System.Management (WMI), whose Mono build throws NotImplementedException.
// Only what Act calls: Win32_OperatingSystem's SerialNumber, which is this system's id from /etc/machine-id.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementClass
	{
		private readonly string path;

		public ManagementClass(string path)
		{
			this.path = path;
		}

		public ManagementObject[] GetInstances()
		{
			if (this.path != "Win32_OperatingSystem")
			{
				return new ManagementObject[0];
			}
			ManagementObject os = new ManagementObject();
			os.properties["SerialNumber"] = File.ReadAllText("/etc/machine-id").Trim();
			return new ManagementObject[] { os };
		}
	}

	public class ManagementObject
	{
		internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public object this[string propertyName]
		{
			get { return this.properties[propertyName]; }
		}
	}
}
