/*
 * Finds a SQL Server connection string in an ini file in the working directory, or else in one of
 * two current-user registry keys, the first named by a /appname: argument. It then splits the
 * string on semicolons into a ConnectionInfo and builds a new string from the parsed fields.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Data.SqlClient;

namespace Briberen
{
	public class FoxproCompatiblity
	{

		static string GetAppNameForRegistryOperation()
		{
			string[] parameters = Environment.GetCommandLineArgs();
			string appName = "Szamlamester";
			// The prefix match is case-sensitive: "/appname:Foo" yields "Foo", and a bare
			// "/appname:" yields an empty name.
			string appname = parameters.FirstOrDefault(p => p.StartsWith("/appname:"));
			if (!string.IsNullOrEmpty(appname))
			{
				appName = appname.Substring("/appname:".Length);
			}
			return appName;
		}
		public static ConnectionInfo ConvertFromOldConnectionString()
		{
			Object val = null;
			ConnectionInfo connectionInfo = new ConnectionInfo() { Password = "", User = "" };

			string appName = GetAppNameForRegistryOperation();
			string fPath = Directory.GetCurrentDirectory() + "\\szamlamester.ini";
			if (File.Exists(fPath))
			{
				string iniText = File.ReadAllText(fPath);
				int i = iniText.IndexOf("connectionstring");
				if (i >= 0)
				{
					// Skips the 16-letter key plus one separator character and keeps the rest of
					// the file with quotes and line breaks removed, so
					// connectionstring="server=a;database=b" gives server=a;database=b.
					val = iniText.Substring(i + 17).Replace("\"", "").Replace("\n", "").Replace("\r", "");
				}
			}
			else
			{
				connectionInfo.Info = "Nincs ini.";
			}


			// An ini value, once found, is used instead of either registry key.
			if (val == null)
			{
				// A null default makes a key without the value fall through like a missing key.
				val = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Briberen\\" + appName, "ConnectString", null);
			}
			if (val == null)
			{
				val = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Briberen\\Filter", "ConnectString", null);
			}
			if (val == null)
			{
				return null;
			}

			string value = val.ToString();

			string[] parts = value.Split(Convert.ToChar(";"));
			// First throws when no part contains "server" or "database"; like the uid and pwd
			// lookups, the match ignores case.
			connectionInfo.Server = parts.First(x => x.ToLower().Contains("server")).Substring("server=".Length);
			// Substring assumes each matched part starts with the key and "=", so "Database=db1"
			// gives "db1".
			connectionInfo.Database = parts.First(x => x.ToLower().Contains("database")).Substring("database=".Length);
			// The part's presence alone sets the flag; its value is not read.
			if (parts.FirstOrDefault(x => x.ToLower().Contains("trusted_connection")) != null)
			{
				connectionInfo.TrustedConnection = true;
			}

			// User and Password keep the empty strings from the initializer when no part matches.
			var uid = parts.FirstOrDefault(x => x.ToLower().Contains("uid"));
			if (uid != null)
			{
				connectionInfo.User = uid.Substring("uid=".Length);
			}

			var pwd = parts.FirstOrDefault(x => x.ToLower().Contains("pwd"));
			if (pwd != null)
			{
				connectionInfo.Password = pwd.Substring("pwd=".Length);
			}

			connectionInfo.ConnectionString = CreateConnectionString(connectionInfo.Server, connectionInfo.Database, connectionInfo.TrustedConnection, connectionInfo.User, connectionInfo.Password);
			return connectionInfo;
		}

		/// <summary>
		/// Multiple active result sets is always enabled and the application name is fixed,
		/// whatever the parsed string held.
		/// </summary>
		public static string CreateConnectionString(string dataSource, string initialCatalog, bool trustedConnection, string username, string password)
		{
			SqlConnectionStringBuilder sc = new SqlConnectionStringBuilder();
			sc.DataSource = dataSource;
			sc.InitialCatalog = initialCatalog;
			sc.MultipleActiveResultSets = true;
			sc.IntegratedSecurity = trustedConnection;
			sc.UserID = username;
			sc.Password = password;
			sc.ApplicationName = "EntityFramework";
			return sc.ConnectionString;
		}
	}

	public class ConnectionInfo
	{
		public string Server;
		public string Database;
		public bool TrustedConnection;
		public string User;
		public string Password;
		public bool HKLM;
		public string ConnectionString;
		public String Info;

	}
}
