/*
 * Builds a white texture whose alpha is a Gaussian blur of the source alpha, using two
 * one-dimensional passes (vertical, then horizontal), and caches results per source texture until
 * Release.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BuildTexture
{
	public static Texture2D CreateWhiteBlurTexture(Texture2D tex, float sig, bool isCache=true)
	{
        if(isCache)
        {
            if (_textureCache.ContainsKey(tex))
                return _textureCache[tex];
        }
        //ガウスぼかしをかけるテクスチャ
        int width = tex.width;
        int height = tex.height;
        
        // The kernel spans three sigma on each side: sig 2 gives ks 13 and radius hk 6.
        int ks=(int)(Mathf.Ceil(3*sig)*2+1);//ガウスカーネルサイズ  
        int hk=(ks-1)/2;
        float[] kernel  = new float[ks];
        
        sig=2 * sig * sig;
        // After this, sig holds 2σ², so each weight is exp(-d²/2σ²)/sqrt(2πσ²).
        var rsq=Mathf.Sqrt(sig * Mathf.PI);
        for(int i=0;i<ks;i++){
	        var x=(i-hk)*(i-hk);
	        kernel[i]=Mathf.Exp(-x/sig)/rsq;
        }

	    var scol=tex.GetPixels(0);
	    float[] a=scol.Select(x=>x.a).ToArray();
	    float[] tmpTexArr=new float[a.Length];
	    Color[] col=new Color[a.Length];
    
	    for(int x=0;x<width;x++){
		    for(int y=0;y<height;y++){
			    float p=0;
			    for(int kx=0;kx<ks;kx++){
				    int bx=y+kx-hk;
				    // Samples outside the image are skipped, so edges receive less weight and
				    // fade.
				    if(bx<0 || bx>=height)continue;
				    p+=kernel[kx]*a[x+bx*width];
			    }
			    tmpTexArr[x+y*width]=p;
		    }
	    }
    
	    for(int x=0;x<width;x++){
		    for(int y=0;y<height;y++){
			    float p=0;
			    for(int kx=0;kx<ks;kx++){
				    int bx=x+kx-hk;
				    if(bx<0 || bx>=width)continue;
				    p+=kernel[kx]*tmpTexArr[bx+y*width];
			    }
			    // The colour is forced to white; only the blurred alpha survives.
			    col[x+y*width]=new Color(1.0f,1.0f,1.0f,p); 
		    }
	    }
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(col);
        result.Apply();
        if (isCache)
        {
            // Uses Add rather than assignment; a cached key cannot reach this point because cached
            // keys return early.
            _textureCache.Add(tex, result);
        }
        return result;
    }
	public static void Release()
	{
		_textureCache.Clear();
	}

    static private Dictionary<Texture2D, Texture2D> _textureCache = new Dictionary<Texture2D, Texture2D>();
};
