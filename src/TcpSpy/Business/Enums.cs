namespace Daldevel.TcpSpy.Business
{
	/// <summary>
	/// The first member of each enum is the default of unset fields.
	/// </summary>
	public enum ServerState { Stopped, Started }

	public enum UIView { Inspectors, Stats, Messages, Triggers, Compare, LogFile }

	public enum ConnectionStatus { Openned, Receiving, Sending, Closed }

	/// <summary>
	/// Shown as Consts.KEEP_DATA_ALL, KEEP_DATA_HEADER and KEEP_DATA_NONE.
	/// </summary>
	public enum KeepData { All, Header, None }

	/// <summary>
	/// None is the grid only (Consts.LOG_TYPE_UI).
	/// </summary>
	public enum LogType { None, File, Both }

	public enum ProfileType { TCPServer, WebSite }

	public enum RefreshMode { Auto, Manual, Timer, Count }

	public enum InspectorConnection { AllConnection, ActiveConnection, DetailledRequest }

	public enum HttpType { None, Get, Post, Response }

	public enum HttpConnection { None, Close, KeepAlive }

	public enum HttpCompressionMode { None, GZip, Deflate }
}
