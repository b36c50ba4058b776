<%@ WebService Language="C#" Class="Mediachase.Ibn.ReportDataSource, Mediachase.Ibn" %>
