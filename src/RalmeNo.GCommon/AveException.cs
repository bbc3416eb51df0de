/*
 * Exception type that adds no members to Exception.
 */
using System;

namespace RalmeNo.GCommon
{
    public class AveException : Exception
    {
    }
}
