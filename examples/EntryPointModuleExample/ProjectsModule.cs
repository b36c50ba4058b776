/*
 * Serves the single entry point "Projects" from the company database named by the
 * PortalConnectionString parameter, which Init must set before any query. GetRootTableInfo
 * describes PROJECTS with TASKS as its one child, and GetDataSet reads that description back to
 * build its queries. GetWhere turns the filters into one WHERE clause whose compared values travel
 * as SqlParameters. Fill runs each query into a table named after its DataTableInfo. The child
 * query reuses the same clause in a subquery, so the tasks follow the projects selected.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using Mediachase.Ibn;
using Mediachase.MetaDataPlus.Common;

namespace EntryPointModuleExample
{
	/// <summary>
	/// An entry point module that serves "Projects" from the company database: the projects, and
	/// their tasks when the depth asks for them. Filters apply to the projects.
	/// </summary>
	public class ProjectsModule : IDataSetBuilderEntryPointModule
	{
		public const string EntryPoint = "Projects";

		private string _connectionString;

		public void Init(NameValueCollection parameters)
		{
			_connectionString = parameters["PortalConnectionString"];
		}

		public string[] GetEntryPoints()
		{
			return new string[] { EntryPoint };
		}

		public bool ContainsEntryPoint(string entryPoint)
		{
			// The match ignores case, so "projects" also selects this module.
			return string.Compare(entryPoint, EntryPoint, true) == 0;
		}

		public DataTableInfo GetRootTableInfo(string entryPoint)
		{
			DataTableInfo tasks = new DataTableInfo("Tasks", "TASKS", "ProjectId", null, null, new ColumnInfo[] {
				new ColumnInfo("TaskId", ColumnType.PrimaryKey | ColumnType.Info),
				new ColumnInfo("Title", ColumnType.Info),
				new ColumnInfo("ProjectId", ColumnType.Ordinary) }, null);
			return new DataTableInfo("Projects", "PROJECTS", null, null, null, new ColumnInfo[] {
				new ColumnInfo("ProjectId", ColumnType.PrimaryKey | ColumnType.Info),
				new ColumnInfo("Title", ColumnType.Info) }, new DataTableInfo[] { tasks });
		}

		/// <summary>
		/// The root table is always filled, a child table only when its depth is above None.
		/// Info gives the info columns, any other depth all columns.
		/// </summary>
		public DataSet GetDataSet(string entryPoint, DataSetBuilderParams dsparams, NameValueCollection parameters)
		{
			DataTableInfo root = GetRootTableInfo(entryPoint);
			ArrayList sqlParameters = new ArrayList();
			string where = GetWhere(root, dsparams.Filters, sqlParameters);

			DataSet ds = new DataSet(entryPoint);
			// The root's depth can be null here, and Fill then takes all columns, so the projects
			// table is filled even without a Deeps entry.
			Fill(ds, root, dsparams.Deeps[root.TableName], "SELECT {0} FROM PROJECTS" + where, sqlParameters);
			foreach (DataTableInfo child in root.ChildTables)
			{
				DeepElement deep = dsparams.Deeps[child.TableName];
				if (deep != null && deep.Level != DeepLevel.None)
					Fill(ds, child, deep, "SELECT {0} FROM " + child.SqlTableName + " WHERE " + child.ParentObjectColumnName + " IN (SELECT ProjectId FROM PROJECTS" + where + ")", sqlParameters);
			}
			return ds;
		}

		private void Fill(DataSet ds, DataTableInfo info, DeepElement deep, string sql, ArrayList sqlParameters)
		{
			// Only Info narrows the columns, so Tasks at Info gives TaskId and Title. A null depth
			// or any other level keeps every column.
			bool infoOnly = deep != null && deep.Level == DeepLevel.Info;
			ArrayList names = new ArrayList();
			foreach (ColumnInfo ci in info.Columns)
				if (!infoOnly || ci.IsInfoColumn)
					names.Add(ci.Name);

			DataTable table = ds.Tables.Add(info.TableName);
			// {0} in the query text becomes the column list, for example "SELECT ProjectId, Title
			// FROM PROJECTS WHERE Title LIKE @p0".
			using (IDataReader reader = SqlHelper.ExecuteReader(_connectionString, CommandType.Text, string.Format(sql, string.Join(", ", (string[])names.ToArray(typeof(string)))), (SqlParameter[])sqlParameters.ToArray(typeof(SqlParameter))))
				table.Load(reader);
		}

		/// <summary>
		/// Turns the filters on the root table's columns into a WHERE clause with parameters.
		/// </summary>
		private static string GetWhere(DataTableInfo root, FilterElementList filters, ArrayList sqlParameters)
		{
			ArrayList conditions = new ArrayList();
			foreach (FilterElement fe in filters)
			{
				string column = null;
				// Columns are matched without regard to case, and the declared spelling is used,
				// so only the root's own column names reach the SQL text.
				foreach (ColumnInfo ci in root.Columns)
					if (string.Compare(ci.Name, fe.Source, true) == 0)
						column = ci.Name;
				if (column == null)
					throw new ArgumentException("Unknown filter field: " + fe.Source);

				// Parameter names count up across all filters, so every compared value gets its
				// own name.
				string name = "@p" + sqlParameters.Count;
				switch (fe.Type)
				{
					case FilterType.IsNull:
						conditions.Add(column + " IS NULL");
						// IS NULL and IS NOT NULL compare no value, so no parameter is added.
						continue;
					case FilterType.IsNotNull:
						conditions.Add(column + " IS NOT NULL");
						continue;
					case FilterType.In:
						ArrayList names = new ArrayList();
						// Each listed value gets its own parameter, with spaces and quotes
						// trimmed. With no earlier parameters, "ProjectId in (3,'4')" gives
						// "ProjectId IN (@p0, @p1)".
						foreach (string value in fe.Value.Split(','))
						{
							names.Add("@p" + sqlParameters.Count);
							sqlParameters.Add(new SqlParameter("@p" + sqlParameters.Count, value.Trim().Trim('\'')));
						}
						conditions.Add(column + " IN (" + string.Join(", ", (string[])names.ToArray(typeof(string))) + ")");
						continue;
					case FilterType.Equal: conditions.Add(column + " = " + name); break;
					case FilterType.NotEqual: conditions.Add(column + " <> " + name); break;
					case FilterType.Less: conditions.Add(column + " < " + name); break;
					case FilterType.LessOrEqual: conditions.Add(column + " <= " + name); break;
					case FilterType.Great: conditions.Add(column + " > " + name); break;
					case FilterType.GreatOrEqual: conditions.Add(column + " >= " + name); break;
					case FilterType.Like: conditions.Add(column + " LIKE " + name); break;
					default: throw new NotSupportedException(fe.Type.ToString());
				}
				sqlParameters.Add(new SqlParameter(name, fe.Value));
			}
			// Conditions are joined with AND, so "Title like 'A%'" then "ProjectId = 5" give "
			// WHERE Title LIKE @p0 AND ProjectId = @p1". No filters give an empty string.
			return conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", (string[])conditions.ToArray(typeof(string)));
		}
	}
}
