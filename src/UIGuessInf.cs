/*
 * Interface a guess UI calls for the shop, the local user ID, server guess results, rewards and
 * email.
 */
using UnityEngine;

public interface UIGuessInf {

    void OpenShop(int itemId);

    string GetUserIdFromLocal();

    bool GetGuessResultFromServer(int guessConfigId);

    void ConnectServerToGetGuessResult(string userid, int guessConfigId);

    void DoGetBigReward();

    void SendEmailToPlayer();
}
