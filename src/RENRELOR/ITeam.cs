namespace RENRELOR
{
    /// <summary>
    /// Timer is a Clamper, so its value stays within the Clamper's bounds.
    /// </summary>
    public interface ITeam
    {
        Clamper Timer { get; set; }
        bool TeamDamage { get; set; }
        bool Respawn { get; set; }
        int Team { get; set; }
    }
}
