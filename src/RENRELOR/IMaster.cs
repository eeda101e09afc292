/*
 * Service holding a stage and team, and choosing by id.
 */
namespace RENRELOR
{
    public interface IMaster : IStatic
    {
        Stage Stage { get; set; }
        int Team { get; set; }
        void Choose(int id);
    }
}
