/// <summary>
/// Error texts handed to the failure events of RemoteServiceController.
/// </summary>
public static class ErrorCode {
	public const string NO_INTERNET_CONNECTION = "NO_INTERNET_CONNECTION";
	public const string SERVER_RETURNED_NULL = "SERVER_RETURNED_NULL";
}
