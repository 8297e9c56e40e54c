/*
 * Draws a square wave with a LineRenderer, rebuilding every point each frame from the current
 * frequency, amplitude and offset.
 */
using UnityEngine;

public class WaveRenderer : MonoBehaviour
{
    public float frequency = 1f;
    public float amplitude = 1f;
    public int resolution = 100;
    public float width = 0.1f;
    public float offset;

    private LineRenderer lineRenderer;

    private void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();

        // positionCount is fixed here, so resolution must not change after Start.
        lineRenderer.positionCount = resolution;
        lineRenderer.startWidth = width;
        lineRenderer.endWidth = width;
    }
    private void Update()
    {
        Vector3[] positions = new Vector3[resolution];

        for(int i = 0; i < resolution; i++)
        {
            // x steps by 1/resolution from 0 up to, but not including, 1, and is then stretched
            // ten times along world x.
            float x = (float)i / resolution;
            float y = GenerateWaveValue(x) * amplitude + offset;
            positions[i] = new Vector3(x * 10f, y, 0f);
        }
        lineRenderer.SetPositions(positions);
    }
    private float GenerateWaveValue(float t)
    {
        // Mathf.Sign returns 1 for zero, so each value is +1 or -1. With frequency 1, t 0.25 gives
        // +1 and t 0.75 gives -1.
        return Mathf.Sign(Mathf.Sin(2 * Mathf.PI * frequency * t));
    }
}
