/// <summary>
/// Pairs a LoginParams value with a bool flag in public, mutable fields.
/// </summary>
public class LoginCallParams
{
    public LoginParams login;
    public bool showBlocker;
    
    public LoginCallParams(LoginParams _login, bool _showBlocker)
    {
        login = _login;
        showBlocker = _showBlocker;
    }
}
