<%@ WebService Language="C#" Class="TrackIt.Core.Configuration.ConfigurationWebService, TrackIt.Core.Configuration" %>
