/*
 * Lets async work report an exception or a text message to its holder, and grades message
 * severity.
 */
using System;

namespace IReaper.Initializer
{
    public interface IAsyncTaskContainer
    {
        void SetException(Exception e);
        void SetMessage(string Message);
    }


    public enum MessageType
    {
        Normal,
        Warning,
        Error
    }
}
