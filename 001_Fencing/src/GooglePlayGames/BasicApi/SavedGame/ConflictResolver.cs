/*
 * Callback given a resolver plus the metadata and bytes of both the original and the unmerged
 * saved game.
 */
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public delegate void ConflictCallback(
         IConflictResolver resolver,
         ISavedGameMetadata original,
         byte[] originalData,
         ISavedGameMetadata unmerged,
         byte[] unmergedData);
}
