/*
 * Returns the time left as a TimeSpan.
 */
using System;

public interface IRefuelData
{
    TimeSpan GetTimeLeft();
}
