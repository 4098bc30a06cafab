/*
 * Exception whose message is stored only in its own field and read through ErrorMessage, not the
 * base Message.
 */
using System;

internal class ChartException : Exception {
    private string errorMessage;
    public ChartException(string message) {
        this.errorMessage = message;
    }
    public string ErrorMessage {
        get { return errorMessage; }
    }
}
