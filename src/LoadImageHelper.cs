using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 加载网络图片，完成后移除自身
/// </summary>
public class LoadImageHelper : MonoBehaviour
{
    public void LoadImage(RawImage image, string url)
    {
        StartCoroutine(loadTexture(image, url));
    }

    IEnumerator loadTexture(RawImage image, string url)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            image.texture = DownloadHandlerTexture.GetContent(request);
        }
        else
        {
            Debug.Log("LoadImage ERROR" + request.error);
        }

        Destroy(this);
    }
}
