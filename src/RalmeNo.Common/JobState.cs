/*
 * Finished and Finish equal Completed (2); no member has value 4.
 */
namespace RalmeNo.Common
{
    public enum JobState
    {
        Init = 0,
        Waiting = 1,
        Completed = 2,
        Exception = 3,
        Running = 5,
        Finished = Completed,
        Finish = Completed
    }
}
