/*
 * Fetches a user's achievement list as a targeted task. PrepareRequest only writes a log line.
 * HandleCustomResponse stores the response entry under a fixed key as a PageSet when that entry is
 * present. ProcessResponseWithError turns one specific error into success and passes every other
 * error to the base class. Callers read the result through GetAchievementList once the task has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class AchievementListRequest : TargetedTask
{
    private PageSet _achievements;

    public AchievementListRequest(PackageInfo session, UserModel user, IConnectionChannel requestCompletionCallback) : base(session, user, false, requestCompletionCallback)
    {
    }

    public PageSet GetAchievementList()
    {
        return _achievements;
    }

    private void setAchievements(PageSet achievements)
    {
        _achievements = achievements;
    }

    protected override void PrepareRequest()
    {
        logInfo(StringTable2.GetString(-582783845) + GetSource().GetIdentifier() + StringTable2.GetString(-582785192));
    }

    protected override void HandleCustomResponse(ResponseMessage serverResponse)
    {
        IValueBag achievementsResponse = serverResponse.getDataResponse();
        if ((achievementsResponse != null) && achievementsResponse.containsKey(StringTable2.GetString(-582785234)))
        {
            this.setAchievements(new PageSet(achievementsResponse.getValue(StringTable2.GetString(-582785234))));
        }
        // Success is set even when the data bag or the key is missing; GetAchievementList then
        // stays null.
        setState(JobState.FinishedWithSuccess);
    }

    protected override StepResult ProcessResponseWithError(ResponseMessage serverResponse, ref CallResult networkResponseContext)
    {
        // Only the incompatible-parameters status combined with the no-released-achievement-list
        // code is treated as success.
        if ((networkResponseContext.Status() == ResultCode.IncompatibleParameters) && (networkResponseContext.Body() == ErrorCode.GameWithoutReleasedAchievementList))
        {
            // Returns an empty PageSet with null entry lists, so callers get an object and not an
            // error.
            this.setAchievements(new PageSet(StringTable2.GetString(-582785234), (List<RankEntry>)null, (IList<StringTable>)null));
            return StepResult.FinishWithSuccess;
        }
        return base.ProcessResponseWithError(serverResponse, ref networkResponseContext);
    }
}
