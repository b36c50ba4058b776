<%@ WebService Language="C#" Class="Mediachase.IBN.UpdateWebService.Task, Mediachase.IBN.UpdateWebService" %>
