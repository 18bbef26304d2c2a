/*
 * Stand-in for System.Management (WMI), which Mono leaves unimplemented, built in on systems other
 * than Windows: the members that Form1.RebootComputer calls. Win32Shutdown restarts nothing: it
 * prints one line naming the method and its Flags and Reserved values.
 */
using System.Collections.Generic;

namespace System.Management
{
	public class ManagementBaseObject
	{
		private Dictionary<string, object> _properties = new Dictionary<string, object>();

		public object this[string propertyName]
		{
			get { return _properties[propertyName]; }
			set { _properties[propertyName] = value; }
		}
	}

	public class ManagementObject : ManagementBaseObject
	{
		public void Get()
		{
		}

		public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
		{
			Console.WriteLine("{0} Flags={1} Reserved={2}", methodName, inParameters["Flags"], inParameters["Reserved"]);
			return new ManagementBaseObject();
		}
	}

	public class ManagementClass : ManagementObject
	{
		public readonly ManagementScope Scope = new ManagementScope();

		public ManagementClass(string path)
		{
		}

		public ManagementBaseObject GetMethodParameters(string methodName)
		{
			return new ManagementBaseObject();
		}

		public ManagementObject[] GetInstances()
		{
			return new ManagementObject[] { new ManagementObject() };
		}
	}

	public class ManagementScope
	{
		public readonly ConnectionOptions Options = new ConnectionOptions();
	}

	public class ConnectionOptions
	{
		public bool EnablePrivileges;
	}

	public class InvokeMethodOptions
	{
	}
}
