<%@ WebService Language="C#" Class="Mediachase.IBN.UpdateWebService.Project, Mediachase.IBN.UpdateWebService" %>
