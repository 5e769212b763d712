/*
 * Lays road pieces along a Bezier curve on its first Update, every 17 units of distance, and
 * advances a cut-off distance that it pushes into each piece's two materials as _SliceAmount.
 * Pieces far ahead of the cut-off are hidden. It also spawns cars on a three-wide grid, answers
 * queries for the front, back and middle car, and can jump everything forward or destroy it all.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeometryPathSpawner : MonoBehaviour {

	public BezierCurveManager curve;
	public Transform spawnPrefab;
	public Transform racePrefab;
	bool spawned = false;
	
	public float cutOffDist;
	
	List<PathRacer> racers = new List<PathRacer>();
	List<PathFollow> paths = new List<PathFollow>();
	
	public int numCars;
	
	public float spawnSpeed;
	public float spawnAccel;
	
	void Update () {
		
		// spawnAccel changes spawnSpeed, and spawnSpeed moves cutOffDist, so callers can set
		// either the rate or the acceleration.
		spawnSpeed += Time.deltaTime*spawnAccel;
		
		
		cutOffDist += Time.deltaTime*spawnSpeed;
		
		if(!spawned)
		{
			spawned = true;
		
			// Example: for a MaxDistance of 100, pieces spawn at 0, 17, 34, 51 and 68; 85 is not
			// below 83.
			for( int i=0; i<curve.GetBezier().MaxDistance-(17); i+=17)
			{
				SpawnPrefab(i);
			}
		}
		

		foreach( var path in paths )
		{
			// First two
			if( Mathf.Abs(cutOffDist-path.addedDist) < 250 )
			{
				path.renderer.materials[0].SetFloat("_SliceAmount", cutOffDist);
				path.renderer.materials[1].SetFloat("_SliceAmount", cutOffDist);
			}
			
			// A piece more than 200 ahead of the cut-off is hidden; with cutOffDist 1000, a piece
			// at 1250 stays visible and one at 1300 is hidden.
			if( (cutOffDist-path.addedDist) < -200 )
				path.renderer.enabled = false;
			else
				path.renderer.enabled = true;
		}
		
		
		
	}
	
	public void SpawnCars( float offset ) {
		for( int i=0; i<numCars; i++ )
		{
			var newCar = (Transform)GameObject.Instantiate(racePrefab);
			newCar.GetComponent<PathRacer>().curve = curve;
			
			newCar.GetComponent<PathRacer>().positionInTrack = GetPositionInTrack(i) + new Vector3( 0, 0, offset);
			
			newCar.GetComponent<PathRacer>().SetTexture(i);
			
			racers.Add(newCar.GetComponent<PathRacer>());
		}	
	}
	
	void SpawnPrefab( float dist ) {
		var newPath = (Transform)GameObject.Instantiate(spawnPrefab);
		var pathFollow = newPath.GetComponent<PathFollow>();
		pathFollow.curve = curve;
		pathFollow.addedDist = dist;
		pathFollow.renderer.materials[0].SetFloat("_SliceAmount", cutOffDist);
		pathFollow.renderer.materials[1].SetFloat("_SliceAmount", cutOffDist);
		paths.Add(pathFollow);
	}
	
	
	public Transform GetMiddleCar() {
		
		Vector3 cumPos = Vector3.zero;
		
		int i=0;
		foreach( var car in racers )
		{
			var p = car.positionInTrack;
			cumPos += p;
			i++;
		}
		
		// With no racers, i is 0 and the average is NaN, so no distance compares below minDist and
		// null is returned.
		var middlePos = cumPos/i;
		
		Transform middleCar = null;
		float minDist = 1000000;
		
		foreach( var car in racers )
		{
			var p = car.positionInTrack;
			var d = Vector3.Distance(p, middlePos);
			if( d < minDist )
			{
				minDist = d;
				middleCar = car.transform;
			}
		}
		
		return middleCar;
	}
	
	public Transform GetFrontCar() {
		Transform frontCar = null;
		// maxZ starts at 0, so only cars with z above 0 can be chosen; ties keep the earlier car
		// in the list.
		float maxZ = 0;
		
		foreach( var car in racers )
		{
			var p = car.positionInTrack;
			if( p.z > maxZ )
			{
				maxZ = p.z;
				frontCar = car.transform;
			}
		}
		
		return frontCar;	
	}
	
	public Transform GetBackCar() {
		Transform backCar = null;
		float minZ = 100000000;
		
		foreach( var car in racers )
		{
			var p = car.positionInTrack;
			if( p.z < minZ )
			{
				minZ = p.z;
				backCar = car.transform;
			}
		}
		
		return backCar;	
	}
	
	Vector3 GetPositionInTrack( int i) {
		var cellz = i/3;
		var cellx = i-(cellz*3);
		
		// Three cars per row, 2.75 apart in x and 3.5 apart in z: i = 4 gives (0, 0, 2.5) and i =
		// 18 gives (-2.75, 0, -15).
		return new Vector3( cellx*2.75f - 2.75f, 0, 6 - cellz*3.5f );
	}
	
	public PathRacer GetCar( int i ) {
		return racers[i];
	}
	
	public void Skip( float distance ) {
		cutOffDist += distance;
		foreach( var car in racers )
		{
			car.positionInTrack.z += distance;
		}
	}
	
	public void DestroyAll() {
		foreach( var path in paths )
		{
			Destroy(path.gameObject);
		}
		
		foreach( var car in racers )
		{
			Destroy(car.gameObject);
		}
		// Also destroys this spawner's own GameObject, so its Update stops after this call.
		Destroy(gameObject);
	}
}
