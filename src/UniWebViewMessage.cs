using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Struct that defines in JS > Mobile Messaging.
/// </summary>
public struct UniWebViewMessage
{
    public UniWebViewMessage(string rawMessage) : this()
    {
        this.rawMessage = rawMessage;
        string[] schemeParser = rawMessage.Split(new string[] { Uri.SchemeDelimiter }, StringSplitOptions.None);
        if (schemeParser.Length >= 2)
        {
            this.scheme = schemeParser[0];
            var withoutScheme = string.Empty;
            for (var count = 1; count < schemeParser.Length; count++)
            {
                withoutScheme += (count > 1 ? Uri.SchemeDelimiter : string.Empty) + schemeParser[count];
            }
            var pathParser = withoutScheme.Split(new char[] { '?' });
            this.path = pathParser[0];
            this.args = new Dictionary<string, string>();
            if (pathParser.Length > 1)
            {
                // Text after a second '?' is never read.
                var paramString = pathParser[1];
                var paramParser = paramString.Split(new char[] { '&' });
                foreach (var param in paramParser)
                {
                    var keyValueParser = param.Split(new char[] { '=' });
                    if (keyValueParser.Length > 1)
                    {
                        // Only the text between the first and second '=' is kept and unescaped.
                        // Keys stay escaped, a repeated key keeps its last value, and a parameter
                        // without '=' is skipped.
                        this.args[keyValueParser[0]] = WWW.UnEscapeURL(keyValueParser[1]);
                    }
                }
            }
        }
        else
        {
            // Here scheme, path and args stay null, so callers must check them before use.
            DebugEx.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
    public string rawMessage { get; private set; }
    /// <summary>
    /// The scheme of the message. It is "uniwebview" if you use default scheme.
    /// </summary>
    public string scheme { get; private set; }
    /// <summary>
    /// The URL path of the message. For example, you will get "doSomething" as path if you trigger a message with "uniwebview://doSomething?a=1&b=2" on web page.
    /// </summary>
    public string path { get; private set; }
    /// <summary>
    /// The arguments, which get from the parameters in Message URL. 
    /// </summary>
    /// <remarks>
    /// For example, it will be a dictionary with keys "a" and "b" and correspond values "1", "2" if you use default scheme and "uniwebview://doSomething?a=1&b=2" to trigger a message.
    /// 
    /// This is a place that can collect arguments from web side to native side, which is convenient to handle message comes from web.
    /// </remarks>
    public Dictionary<string, string> args { get; private set; }
}
