/*
 * Exercises ReportDataSource in process: the thread gets an HttpContext for a request to
 * acme.local, then the service is called as user ann on the sample data. Tests cover login,
 * GetDataSet with typed filters and depths, GetDataSet2 with the same as strings, FilterElement
 * parsing, an XmlSerializer round trip of the parameters, and the config section handler. xUnit
 * builds the test class anew for each test, so Begin runs again before every one.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Mediachase.Ibn;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The report data source as the host calls it, for a request to the company domain
	/// acme.local of the stand-in schema's sample data, with the example entry point module.
	/// </summary>
	public static class WebRequest
	{
		/// <summary>
		/// Gives this thread the HttpContext of a request to the URL, as the host does. Outside a
		/// hosted application Mono's web config system cannot read the config file, so the test
		/// host's own config system stays in place.
		/// </summary>
		public static void Begin(string url)
		{
			// The private static field is read before the HttpContext is built and written back
			// after, undoing whatever that construction put in its place.
			System.Reflection.FieldInfo configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			object hostConfigSystem = configSystem.GetValue(null);
			HttpContext.Current = new HttpContext(new HttpRequest("", url, ""), new HttpResponse(new StringWriter()));
			configSystem.SetValue(null, hostConfigSystem);
		}
	}

	public class ReportDataSourceTests
	{
		readonly ReportDataSource _service;

		public ReportDataSourceTests()
		{
			WebRequest.Begin("http://acme.local/ReportDataSource.asmx");
			// Created after Begin, so the service finds the request's context.
			_service = new ReportDataSource();
		}

		[Fact]
		public void LoginByHostNameGivesTheEntryPointsAndAWrongPasswordFails()
		{
			Assert.Equal(new string[] { "Projects" }, _service.GetEntryPoints("ann@acme.local", "secret"));
			Assert.Equal("Exception in user authentication", Assert.Throws<Exception>(() => _service.GetEntryPoints("ann", "wrong")).Message);
			Assert.Throws<Exception>(() => _service.GetEntryPoints("bob", "secret"));
		}

		[Fact]
		public void GetDataSetAppliesFiltersAndDeeps()
		{
			DataSetBuilderParams dsparams = new DataSetBuilderParams();
			// Only project 1 passes the filter, and the Info depth adds its two tasks without the
			// ProjectId column.
			dsparams.Filters.Add(FilterElement.Parse("ProjectId=1"));
			dsparams.Deeps.Add(new DeepElement("Tasks", DeepLevel.Info));
			DataSet ds = _service.GetDataSet("ann", "secret", "Projects", dsparams);
			Assert.Equal("Website", ds.Tables["Projects"].Rows[0]["Title"]);
			Assert.Single(ds.Tables["Projects"].Rows);
			Assert.Equal(2, ds.Tables["Tasks"].Rows.Count);
			Assert.False(ds.Tables["Tasks"].Columns.Contains("ProjectId"));
		}

		[Fact]
		public void GetDataSet2ParsesFilterAndDepthStrings()
		{
			// The commas inside "(1,2)" do not split the filter string into conditions.
			DataSet ds = _service.GetDataSet2("ann", "secret", "Projects", "ProjectId in (1,2), Title like 'W%'", "DL1info");
			Assert.Single(ds.Tables["Projects"].Rows);
			Assert.Equal(2, ds.Tables["Tasks"].Rows.Count);
			Assert.False(ds.Tables["Tasks"].Columns.Contains("ProjectId"));
			// Without a filter, all three tasks come back.
			Assert.Equal(3, _service.GetDataSet2("ann", "secret", "Projects", "", "DLninfo").Tables["Tasks"].Rows.Count);

			// This depth string yields both projects, with no ProjectId column on the tasks.
			ds = _service.GetDataSet2("ann", "secret", "Projects", "", "deep = DLD1fullinfo");
			Assert.Equal(2, ds.Tables["Projects"].Rows.Count);
			Assert.False(ds.Tables["Tasks"].Columns.Contains("ProjectId"));

			// Only two task columns remain at this depth.
			ds = _service.GetDataSet2("ann", "secret", "Projects", "", "info(Projects, Tasks)");
			Assert.Equal(3, ds.Tables["Tasks"].Rows.Count);
			Assert.Equal(2, ds.Tables["Tasks"].Columns.Count);

			// An unknown depth string throws, while an empty one adds no Tasks table.
			Assert.Throws<ArgumentException>(() => _service.GetDataSet2("ann", "secret", "Projects", "", "DLD1none"));
			Assert.False(_service.GetDataSet2("ann", "secret", "Projects", "", "").Tables.Contains("Tasks"));
		}

		[Fact]
		public void FilterElementParsesEachForm()
		{
			// The parentheses are dropped from the in-list value, and the quotes from the like
			// value; a comma inside the quotes stays.
			FilterElement fe = FilterElement.Parse("B in (1,2)");
			Assert.Equal(new object[] { "B", FilterType.In, "1,2" }, new object[] { fe.Source, fe.Type, fe.Value });
			fe = FilterElement.Parse("C like 'x,y'");
			Assert.Equal(new object[] { "C", FilterType.Like, "x,y" }, new object[] { fe.Source, fe.Type, fe.Value });
			fe = FilterElement.Parse("D is not null");
			// "is not null" takes no operand, so Value is null.
			Assert.Equal(new object[] { "D", FilterType.IsNotNull, null }, new object[] { fe.Source, fe.Type, fe.Value });
			fe = FilterElement.Parse("E<>2");
			Assert.Equal(new object[] { "E", FilterType.NotEqual, "2" }, new object[] { fe.Source, fe.Type, fe.Value });
			// An unknown operator, text after "is null", and an in-list without parentheses each
			// throw.
			Assert.Throws<ArgumentException>(() => FilterElement.Parse("F ~ 1"));
			Assert.Throws<ArgumentException>(() => FilterElement.Parse("G is null 1"));
			Assert.Throws<ArgumentException>(() => FilterElement.Parse("H in 1,2"));
		}

		[Fact]
		public void DataSetBuilderParamsTravelsThroughXmlSerializer()
		{
			DataSetBuilderParams dsparams = new DataSetBuilderParams();
			dsparams.Filters.Add(FilterElement.Parse("Title like 'W%'"));
			dsparams.Deeps.Add(new DeepElement("Tasks", DeepLevel.FullInfo));
			XmlSerializer serializer = new XmlSerializer(typeof(DataSetBuilderParams));
			StringWriter xml = new StringWriter();
			serializer.Serialize(xml, dsparams);

			// The deserialized copy must keep the unquoted value, the filter type and the depth,
			// with Deeps looked up by table name.
			DataSetBuilderParams read = (DataSetBuilderParams)serializer.Deserialize(new StringReader(xml.ToString()));
			Assert.Equal("W%", read.Filters[0].Value);
			Assert.Equal(FilterType.Like, read.Filters[0].Type);
			Assert.Equal(DeepLevel.FullInfo, read.Deeps["Tasks"].Level);
		}

		[Fact]
		public void SectionAddsRemovesAndClearsModules()
		{
			string module = "type='EntryPointModuleExample.ProjectsModule, EntryPointModuleExample'";
			System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();
			// The modules read their data through this connection string.
			parameters["PortalConnectionString"] = "server=127.0.0.1;Initial Catalog=acme;uid=ibn;pwd=ibn";

			// Two adds give two entry points; Remove("a") leaves one.
			ReportDataSourceConfiguration config = Section("<add name='a' " + module + "/><add name='b' " + module + "/>");
			Assert.Equal(2, config.GetEntryPoints(parameters).Length);
			config.Remove("a");
			Assert.Single(config.GetEntryPoints(parameters));

			// remove drops a named module, clear drops every module added before it, and a clear
			// at the end leaves none.
			Assert.Single(Section("<add name='a' " + module + "/><add name='b' " + module + "/><remove name='b'/>").GetEntryPoints(parameters));
			Assert.Single(Section("<add name='a' " + module + "/><clear/><add name='b' " + module + "/>").GetEntryPoints(parameters));
			Assert.Empty(Section("<add name='a' " + module + "/><clear/>").GetEntryPoints(parameters));
		}

		static ReportDataSourceConfiguration Section(string children)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<entryPointModules>" + children + "</entryPointModules>");
			// The handler is called with no parent section and no config context, as for a section
			// read on its own.
			return (ReportDataSourceConfiguration)new ReportDataSourceConfigurationHandle().Create(null, null, doc.DocumentElement);
		}
	}
}
