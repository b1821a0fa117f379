/*
 * Builds a unit cube and gives each shared-vertex group its own fully saturated hue, spaced evenly
 * round the colour wheel, then writes the colours back and refreshes the mesh.
 */
using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
	{
	    private pb_Object pb;

	    void Start()
	    {
	    	pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

	        int len = pb.sharedIndices.Length;
	        Color[] cols = new Color[len];

	        // With 8 groups, group 2 gets hue 2 / 8 * 360 = 90 degrees; hues stay below 360.
	        for(int i = 0; i < len; i++)
	            cols[i] = HSVtoRGB((float)i / len * 360.0f, 1f, 1f);

	        Color[] col = pb.colors;

	        // Every index in a group gets the same colour, so coincident vertices match.
	        for(int i = 0; i < pb.sharedIndices.Length; i++)
	            foreach(int j in pb.sharedIndices[i].array)
	                col[j] = cols[i];

	        pb.SetColors(col);

	        pb.Refresh();
	    }

	    private static Color HSVtoRGB(float h, float s, float v)
	    {
	        if(s == 0) return new Color(v,v,v,1);

	        // Hue in degrees is split into six 60 degree sectors; for h = 90, i = 1 and f = 0.5,
	        // so with s = v = 1 case 1 gives r = 0.5, g = 1, b = 0.
	        h /= 60f;
	        int i = (int)Mathf.Floor(h);
	        float f = h - i;
	        float w = v * (1 - s);
	        float q = v * (1 - s * f);
	        float t = v * (1 - s * (1-f));
	        float r, g, b;

	        switch(i)
	        {
	            case 0:
	                r = v; g = t; b = w; break;
	            case 1:
	                r = q; g = v; b = w; break;
	            case 2:
	                r = w; g = v; b = t; break;
	            case 3:
	                r = w; g = q; b = v; break;
	            case 4:
	                r = t; g = w; b = v; break;
	            // Sector 5 lands here.
	            default:
	                r = v; g = w; b = q; break;
	        }

	        return new Color(r, g, b, 1f);
	    }
	} // class: HueCube
} // name: ProBuilder2.Examples
