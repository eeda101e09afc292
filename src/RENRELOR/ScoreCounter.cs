namespace RENRELOR
{
    /// <summary>
    /// The two teams' scores as the battle server reports them, seen from the local team.
    /// </summary>
    public static class ScoreCounter
    {
        private static readonly int[] scores = new int[2];

        public static int FriendTeamScore { get { return scores[OwnTeam]; } }
        public static int EnemyTeamScore { get { return scores[1 - OwnTeam]; } }

        private static int OwnTeam
        {
            get { return StaticContainer.GameManager != null && StaticContainer.GameManager.Team == 1 ? 1 : 0; }
        }

        public static void SetTeamScore(int team, int score)
        {
            scores[team] = score;
            Dispatcher.Send(EventId.TeamScoreChanged, new EventInfo_II(team, score), Dispatcher.EventTargetType.Local);
        }
    }
}
