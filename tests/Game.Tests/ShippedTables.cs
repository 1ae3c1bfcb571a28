/// <summary>
/// A fresh world with the shipped tables: the table and plane model bundles downloaded the way
/// LoginUI does, then the design and string tables loaded.
/// </summary>
public static class ShippedTables
{
    public static void Load()
    {
        UnityEngine.FrameLoop.Reset();
        new UnityEngine.GameObject("InfozHelper").AddComponent<InfozHelper>();
        foreach (System.Collections.IEnumerator download in new[] { ResourceManager.Instance.DownloadInfozBundle(), ResourceManager.Instance.DownloadPlayerModelBundle(0) })
        {
            for (int frame = 0; frame < 3000 && download.MoveNext(); frame++)
            {
                UnityEngine.FrameLoop.Step();
            }
        }
        GameData.LoadFromBundle(1);
        LanguageData.Load();
    }
}
