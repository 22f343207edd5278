<%@ WebService Language="C#" Class="QuameRa.WSPriceList" %>
