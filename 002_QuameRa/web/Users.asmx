<%@ WebService Language="C#" Class="QuameRa.Users" %>
