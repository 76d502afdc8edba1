using UnityEngine;

public class World {
    private static WebCamTexture webCamTexture = null;

    /*
     * Call GetWebCamTexture to get the one WebCamTexture that every "webcam" texture shares.
     */
    public static WebCamTexture GetWebCamTexture() {
        if (webCamTexture == null) {
            webCamTexture = new WebCamTexture();
        }
        return webCamTexture;
    }
}
