using UnityEngine;

public class BackgroundChunk : MonoBehaviour
{
	public BackgroundLayer[] layers;
	public float realY;
	public int chunkIndex;
	public int visibilityDistance = 2;
	private bool active;
    public bool handOverHand;

	void Update()
	{
        JumperController ctrlV1 = JumperController.instance;
        JumperControllerV2 ctrlV2 = JumperControllerV2.instance;

        Camera cam = ctrlV1 != null ? ctrlV1.gameCamera : ctrlV2.gameCamera;
        int ctrlChunkIndex = ctrlV1 != null ? ctrlV1.chunkIndex : ctrlV2.chunkIndex;
        float repositionDistance = ctrlV1 != null ? ctrlV1.repositionDistance : ctrlV2.repositionDistance;
		float camSize = cam.orthographicSize;
		int layersCount = layers.Length;

        if (!handOverHand)
        {
            if (chunkIndex >= ctrlChunkIndex - visibilityDistance && chunkIndex <= ctrlChunkIndex + visibilityDistance)
            {
                if (!active)
                {
                    active = true;
                    for (int i = 0; i < layersCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }
            else if (active)
            {
                active = false;

                for (int i = 0; i < layersCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            //when this is true, it means this chunk is the one that will be left behind
            //the first condition of if statement is using visibilityDistance such as the bottom one in if (!HoH). This is intended
            //to avoid disabling its sprite when the next chunk was finally reset.
            //the second condition if statement always return true when this chunk is the ones that have been left throughout the process.

            if (chunkIndex >= ctrlChunkIndex - visibilityDistance)
            {
                if (!active)
                {
                    active = true;
                    for (int i = 0; i < layersCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }

            if (chunkIndex <= ctrlChunkIndex - visibilityDistance)
            {
                chunkIndex += ((visibilityDistance * 2));
            }
        }

		if (active)
        {
            for (int i = 0; i < layersCount; i++)
            {

                Transform layer = transform.GetChild(i);
                float offset = (cam.transform.position.y + (ctrlChunkIndex - chunkIndex) * repositionDistance) * layers[i].distance;
                layer.localPosition = new Vector3(0, offset, layers[i].distanceFromCam);
			}
		}


	}
}

[System.Serializable]
public class BackgroundLayer
{
	public float distance = 5f;
	public float distanceFromCam = 25f;
}
