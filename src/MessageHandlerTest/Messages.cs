/*
 * Defines integer message codes, numbered one to seven, which tests can use when submitting
 * messages by code.
 */
using System;

namespace MessageHandlerTest
{
    public static class Messages
    {
        public const Int32
            SimpleMessage       = 1,
            ParameterMessage1   = 2,
            ParameterMessage2   = 3,
            ParameterMessage3   = 4,
            ParameterMessage4   = 5,
            ParameterMessage5   = 6,
            SimpleAdvice        = 7;
    }
}
