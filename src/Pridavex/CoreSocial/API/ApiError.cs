using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ApiError
{
    private String m_Message;
    private ResultCode m_Result;
    private ErrorCode m_Type;
    private uint m_ErrorCode;
    private KeyValuePair<String, String>[] m_Parameters;
    private Exception m_Exception;
    private ApiError m_Inner;

    internal ApiError(String message, ResultCode result, ErrorCode type) : this(message, result, type, 0, null, null) { }
    internal ApiError(String message, ResultCode result, ErrorCode type, Exception exception) : this(message, result, type, 0, null, null) { SetCause(exception); }
    internal ApiError(String message, ResultCode result, ErrorCode type, ApiError inner) : this(message, result, type, 0, null, inner) { }
    internal ApiError(String message, ResultCode result) : this(message, result, ErrorCode.Undefined, 0, null, null) { }

    internal ApiError(String message, ResultCode result, ErrorCode type, uint errorCode, KeyValuePair<String, String>[] parameters, ApiError inner)
    {
        SetDescription(message);
        SetCategory(result);
        SetErrorCode(type);
        SetSubCode(errorCode);
        SetDetails(parameters);
        SetInnerError(inner);
    }

    internal ApiError(Exception exception)
    {
        if (exception == null)
        {
            throw new ArgumentNullException("exception");
        }
        SetDescription("Invalid Call to Peltenor API");
        SetCategory(ResultCode.Undefined);
        SetErrorCode(ErrorCode.ClientInternalError);
        SetCause(exception);
    }

    public string GetDescription()
    {
        return m_Message;
    }

    private void SetDescription(string value)
    {
        m_Message = value;
    }

    public ResultCode GetCategory()
    {
        return m_Result;
    }

    private void SetCategory(ResultCode value)
    {
        m_Result = value;
    }

    public ErrorCode GetErrorCode()
    {
        return m_Type;
    }

    private void SetErrorCode(ErrorCode value)
    {
        m_Type = value;
    }

    public uint GetSubCode()
    {
        return m_ErrorCode;
    }

    private void SetSubCode(uint value)
    {
        m_ErrorCode = value;
    }

    public KeyValuePair<String, String>[] GetDetails()
    {
        return m_Parameters;
    }

    private void SetDetails(KeyValuePair<String, String>[] value)
    {
        m_Parameters = value;
    }

    public Exception GetCause()
    {
        return m_Exception;
    }

    private void SetCause(Exception value)
    {
        m_Exception = value;
    }

    public ApiError GetInnerError()
    {
        return m_Inner;
    }

    private void SetInnerError(ApiError value)
    {
        m_Inner = value;
    }

    private bool IsUserError()
    {
        return GetErrorCode() == ErrorCode.UserInvalidArguments || GetErrorCode() == ErrorCode.UserInvalidDevice || GetErrorCode() == ErrorCode.UserInvalidLoginDueToBadLanguage || GetErrorCode() == ErrorCode.UserNotFound;
    }

    private bool IsFBError()
    {
        return GetErrorCode() == ErrorCode.SocialProviderDisconnected;
    }

    public override String ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append('"').Append(GetDescription()).Append('"');
        if (GetCategory() != ResultCode.Undefined)
        {
            sb.Append(", result: ").Append(GetCategory().ToString());
        }
        if (GetErrorCode() != ErrorCode.Undefined)
        {
            sb.Append(", type: ").Append(GetErrorCode().ToString());
            if (GetSubCode() != 0)
            {
                if (IsUserError())
                {
                    sb.Append(':').Append(((ValidationError)GetSubCode()).ToString()).Append(" (").Append(GetSubCode()).Append(')');
                } else if (IsFBError())
                {
                    sb.Append(':').Append(((SocialProvider)GetSubCode()).ToString()).Append(" (").Append(GetSubCode()).Append(')');
                }
                else
                {
                    sb.Append(':').Append(GetSubCode());
                }
            }
        }
        if (GetCause() != null)
        {
            sb.Append(", exception: ").Append(GetCause().GetType().Name).Append(", message: ").Append(GetCause().Message).Append('"');
        }
        if (GetInnerError() != null)
        {
            sb.Append(", innerException: ").Append(GetInnerError().ToString());
        }
        if (GetDetails() != null && GetDetails().Length > 0)
        {
            sb.Append(", parameters: {");
            int index = 0;
            foreach (KeyValuePair<string, string> parameter in GetDetails())
            {
                if (index > 0)
                {
                    sb.Append(", ");
                }
                ++index;
                sb.Append('"').Append(parameter.Key).Append("\": \"").Append(parameter.Value).Append('"');
            }
        }
        return sb.ToString();
    }
}
