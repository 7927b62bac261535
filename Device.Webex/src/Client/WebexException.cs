/*
 * Exception whose message is the Message of a deserialized Webex error body.
 */
using System;
using Device.Webex.Client.DTO;

namespace Device.Webex.Client {
public class WebexException : Exception {
    public WebexException(ErrorDto errorDto, Exception innerException) : base(errorDto.Message, innerException) {
    }
}
}
