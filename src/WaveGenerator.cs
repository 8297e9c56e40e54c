/*
 * Draws an animated sine, square or triangle wave with a LineRenderer across a plane object,
 * recomputing every point each frame. x spans the plane's width centered on the plane. The phase
 * grows with time so the wave scrolls, and y is clipped to the plane's height. Start sizes the
 * line from numPoints and width, so those two settings are read only once.
 */
using UnityEngine;

public class WaveGenerator : MonoBehaviour
{
    public enum WaveType
    {
        Sine,
        Square,
        Triangle
    }

    /// <summary>
    /// Must be at least 2, because x divides by numPoints - 1.
    /// </summary>
    public int numPoints = 100;
    public float amplitude = 1f;
    public float frequency = 1f;
    public float width = 0.05f;
    public float timeSpeed = 2f;
    public float planeWidth = 10f;
    public float planeHeight = 2f;
    public float phaseShift;

    public WaveType waveType;

    private LineRenderer lineRenderer;

    [SerializeField] private GameObject _planeScreen;

    private void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();

        lineRenderer.positionCount = numPoints;
        lineRenderer.startWidth = width;
        lineRenderer.endWidth = width;
        lineRenderer.startColor = Color.green;
    }
    private void Update()
    {
        float currentTime = Time.time;

        for(int i = 0; i < numPoints; i++)
        {
            // Example: numPoints 100 and planeWidth 10 place points about 0.101 apart, from -5 to
            // 5.
            float x = (float)i / (numPoints - 1) * planeWidth - (planeWidth / 2f);
            float y = 0f;

            switch (waveType)
            {
                case WaveType.Sine:
                    // (x + planeWidth/2) / planeWidth runs from 0 to 1 across the plane, so
                    // frequency counts the whole cycles shown. Frequency 2 draws two waves.
                    y = Mathf.Sin(2 * Mathf.PI * frequency * ((x + (planeWidth / 2)) / planeWidth) + phaseShift + currentTime * timeSpeed) * amplitude;
                    break;
                case WaveType.Square:
                    // Square takes the sine's sign: above zero gives +amplitude, and zero or below
                    // gives -amplitude.
                    y = Mathf.Sin(2 * Mathf.PI * frequency * ((x + (planeWidth / 2)) / planeWidth) + phaseShift + currentTime * timeSpeed) > 0f ? amplitude : -amplitude;
                    break;
                case WaveType.Triangle:
                    // The phase is divided by pi so that PingPong's period of 2 matches the sine's 2 pi;
                    // PingPong gives 0..1, and the scale maps it to -1..1 before amplitude is applied.
                    y = (Mathf.PingPong((2 * Mathf.PI * frequency * ((x + (planeWidth / 2)) / planeWidth) + phaseShift + currentTime * timeSpeed) / Mathf.PI, 1f) * 2f - 1f) * amplitude;
                    break;
            }

            // Clamp Y-coordinate within the plane's height
            y = Mathf.Clamp(y, -planeHeight / 2f, planeHeight / 2f);

            // Example of the clamp above: amplitude 1.5 with planeHeight 2 flattens the peaks at
            // ±1. Points are placed relative to the plane's position and 0.01 toward negative z,
            // so the line does not sit at the plane's exact depth.
            lineRenderer.SetPosition(i, new Vector3(_planeScreen.transform.position.x + x, _planeScreen.transform.position.y + y, _planeScreen.transform.position.z - .01f));
        }
    }
}
