using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in the example's scene, and clears it and what it saved after
public class SceneTest : IDisposable
{
    protected GameScene mScene = new GameScene();
    protected UserManage mUser = UserManage.GetInstance();

    public void Dispose()
    {
        mScene.Clear();
        PlayerPrefs.DeleteAll();
        UserData.GetInstance().ReadData();
        mUser.gGameOver = false;
    }
}
