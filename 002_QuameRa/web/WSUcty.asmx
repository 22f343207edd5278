<%@ WebService Language="C#" Class="QuameRa.WSUcty" %>
