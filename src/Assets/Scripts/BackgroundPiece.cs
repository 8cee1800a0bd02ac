/*
 * One drifting shape of the menu background. The constructor places it at a random x and y inside
 * InfoHolder's downLeft to upRight bounds, on the downLeft z plane. It gives the shape a velocity
 * of up to maxV on x and y (none on z) and picks one of InfoHolder's two colour sources at even
 * odds. Update moves the shape by velocity times the frame time. isOffScreen checks only x and y
 * against those same bounds, and Reverse flips the velocity so the caller can turn the shape back.
 */
using UnityEngine;

// One drifting shape of the menu background
public class BackgroundPiece
{
	private GameObject obj;
	private Vector3 velocity;

	public BackgroundPiece(GameObject obj)
	{
		this.obj = obj;
		obj.transform.position = new Vector3(
			Random.Range(InfoHolder.downLeft.x, InfoHolder.upRight.x),
			Random.Range(InfoHolder.downLeft.y, InfoHolder.upRight.y),
			InfoHolder.downLeft.z);
		velocity = new Vector3(Random.Range(-InfoHolder.maxV, InfoHolder.maxV), Random.Range(-InfoHolder.maxV, InfoHolder.maxV), 0);
		obj.GetComponentInChildren<Renderer>().material.color = Random.value < 0.5f ? InfoHolder.GetColor() : InfoHolder.GetSplashColor();
	}

	public void Update()
	{
		obj.transform.position += velocity * Time.deltaTime;
	}

	//Outside the bounds InfoHolder took from the camera
	public bool isOffScreen(Camera camera)
	{
		Vector3 p = obj.transform.position;
		return p.x < InfoHolder.downLeft.x || p.x > InfoHolder.upRight.x
			|| p.y < InfoHolder.downLeft.y || p.y > InfoHolder.upRight.y;
	}

	public void Reverse()
	{
		velocity = -velocity;
	}
}
