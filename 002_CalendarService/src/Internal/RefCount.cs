/*
 * Pairs an entity Id with an integer Count.
 */
namespace CalendarService.Internal
{
    internal class RefCount
    {
        internal long Id { get; set; }
        internal int Count { get; set; }
    }
}
