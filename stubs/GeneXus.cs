// Stand-in for the runtime library that the procedures' using lines import: only the members
// that they call. Data stores are PostgreSQL connections through Npgsql, named in the settings'
// connectionStrings; the Windows event log is standard error.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using GeneXus.Application;
using GeneXus.Configuration;
using GeneXus.Data;

namespace GeneXus.Cache { }
namespace GeneXus.Mail { }
namespace GeneXus.Data.NTier.ADO { }

namespace GeneXus.Configuration
{
	public class Config
	{
		public static string ConfigFileName;
	}
}

namespace GeneXus.Application
{
	public interface IGxContext
	{
		int Gx_err { get; set; }
		Dictionary<string, IGxDataStore> DataStores { get; }
		IGxDataStore GetDataStore( string name );
		void StatusMessage( string text );
		void CloseConnections( );
		void SetDefaultTheme( string name );
	}

	public class GxContext : IGxContext
	{
		public int Gx_err { get; set; }
		public string Theme { get; private set; }
		public Dictionary<string, IGxDataStore> DataStores { get; } = new Dictionary<string, IGxDataStore>();

		public IGxDataStore GetDataStore( string name )
		{
			IGxDataStore dataStore;
			DataStores.TryGetValue(name, out dataStore);
			return dataStore;
		}

		public void StatusMessage( string text )
		{
			Console.WriteLine(text);
		}

		public void CloseConnections( )
		{
			foreach (IGxDataStore dataStore in DataStores.Values)
			{
				dataStore.Connection?.Close();
			}
		}

		public void SetDefaultTheme( string name )
		{
			Theme = name;
		}
	}
}

namespace GeneXus.Procedure
{
	public abstract class GXProcedure
	{
		public IGxContext context;
		public bool IsMain;

		public abstract void initialize( );

		public abstract void cleanup( );

		// The process ends when Main returns its code, not here.
		protected void exitApplication( )
		{
		}
	}
}

namespace GeneXus.Metadata
{
	public class ClassLoader
	{
		public static object Execute( string assemblyName, string nameSpace, string className, object[] constructorArgs, string methodName, object[] args )
		{
			Type type = Assembly.Load(assemblyName).GetType(nameSpace + "." + className, true);
			return type.GetMethod(methodName).Invoke(Activator.CreateInstance(type, constructorArgs), args);
		}
	}
}

namespace GeneXus.Utils
{
	public class StringUtil
	{
		public static string StringReplace( string s, string oldValue, string newValue )
		{
			return s.Replace(oldValue, newValue);
		}

		public static string Trim( string s )
		{
			return s.Trim(' ');
		}
	}

	public class GXUtil
	{
		public static void SaveToEventLog( string source, Exception e )
		{
			Console.Error.WriteLine(source + ": " + e);
		}

		public static int HandleException( Exception e, string objectName, string[] args )
		{
			SaveToEventLog(objectName, e);
			return 1;
		}
	}

	public class GXBaseCollection<T> : List<T>
	{
		public GXBaseCollection( IGxContext context, string typeName, string xmlNamespace )
		{
		}

		// Positions count from 1; 0 appends.
		public void Add( T item, int position )
		{
			Insert(position == 0 ? Count : position - 1, item);
		}

		public string ToJSonString( bool includeState )
		{
			MemoryStream stream = new MemoryStream();
			new DataContractJsonSerializer(typeof(T[])).WriteObject(stream, ToArray());
			return System.Text.Encoding.UTF8.GetString(stream.ToArray());
		}
	}
}

namespace GeneXus.Data
{
	public interface IGxDataStore
	{
		string ConnectionString { get; }
		DbConnection Connection { get; set; }
	}

	public class GxDataStore : IGxDataStore
	{
		public string ConnectionString { get; set; }
		public DbConnection Connection { get; set; }
	}
}

namespace GeneXus.Data.NTier
{
	public class DataStoreUtil
	{
		public static void LoadDataStores( IGxContext context )
		{
			System.Configuration.Configuration settings = Config.ConfigFileName == null
				? ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
				: ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Config.ConfigFileName }, ConfigurationUserLevel.None);
			foreach (ConnectionStringSettings dataStore in settings.ConnectionStrings.ConnectionStrings)
			{
				context.DataStores[dataStore.Name] = new GxDataStore { ConnectionString = dataStore.ConnectionString };
			}
		}
	}

	[Flags]
	public enum GxErrorMask
	{
		GX_NOMASK = 0,
		GX_MASKLOOPLOCK = 1
	}

	public class CursorDef
	{
		public string Statement;
		public object[] Parameters;

		public CursorDef( string name, string statement, bool hold, GxErrorMask errorMask, bool hasNested, IDataStoreHelper parent, object[] parameters, int blockSize, int cacheLevel, bool isForFirst, bool isUpdate )
		{
			Statement = statement;
			Parameters = parameters;
		}
	}

	public interface IFieldGetter
	{
		string getString( int column, int length );
		bool wasNull( int column );
		int getInt( int column );
	}

	public interface IFieldSetter
	{
	}

	public interface ICursor
	{
		void execute( DbConnection connection, IDataStoreHelper helper, int cursor, object[] buffers );
		int getStatus( );
		void readNext( );
		void close( );
	}

	public class Cursor : ICursor, IFieldGetter, IFieldSetter
	{
		private CursorDef def;
		private IDataStoreHelper helper;
		private int cursor;
		private object[] buffers;
		private DbDataReader reader;
		private int status;

		public Cursor( CursorDef def )
		{
			this.def = def;
		}

		public void execute( DbConnection connection, IDataStoreHelper helper, int cursor, object[] buffers )
		{
			this.helper = helper;
			this.cursor = cursor;
			this.buffers = buffers;
			DbCommand command = connection.CreateCommand();
			command.CommandText = def.Statement;
			helper.setParameters(cursor, this, def.Parameters);
			reader = command.ExecuteReader();
			readNext();
		}

		public int getStatus( )
		{
			return status;
		}

		public void readNext( )
		{
			status = reader.Read() ? 0 : 101;
			if (status == 0)
			{
				helper.getResults(cursor, this, buffers);
			}
		}

		public void close( )
		{
			reader.Close();
		}

		public string getString( int column, int length )
		{
			return wasNull(column) ? "" : reader.GetString(column - 1);
		}

		public bool wasNull( int column )
		{
			return reader.IsDBNull(column - 1);
		}

		public int getInt( int column )
		{
			return reader.GetInt32(column - 1);
		}
	}

	public class ForEachCursor : Cursor
	{
		public ForEachCursor( CursorDef def ) : base(def)
		{
		}
	}

	public interface IDataStoreHelper
	{
		ICursor[] getCursors( );
		void getResults( int cursor, IFieldGetter rslt, object[] buf );
		void setParameters( int cursor, IFieldSetter stmt, object[] parms );
		string getDataStoreName( );
	}

	public class DataStoreHelperBase
	{
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor );
		int getStatus( int cursor );
		void readNext( int cursor );
		void close( int cursor );
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		private IGxContext context;
		private IDataStoreHelper helper;
		private object[][] buffers;
		private ICursor[] cursors;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, object[][] buffers )
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			cursors = helper.getCursors();
		}

		public void execute( int cursor )
		{
			cursors[cursor].execute(context.GetDataStore(helper.getDataStoreName()).Connection, helper, cursor, buffers[cursor]);
		}

		public int getStatus( int cursor )
		{
			return cursors[cursor].getStatus();
		}

		public void readNext( int cursor )
		{
			cursors[cursor].readNext();
		}

		public void close( int cursor )
		{
			cursors[cursor].close();
		}
	}
}
