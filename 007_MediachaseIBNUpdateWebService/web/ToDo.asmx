<%@ WebService Language="C#" Class="Mediachase.IBN.UpdateWebService.ToDo, Mediachase.IBN.UpdateWebService" %>
