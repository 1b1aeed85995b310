/*
 * Draws two debug line charts, one for frame rate and one for used memory in MB, and samples both
 * about once a second. Nothing happens until Setup supplies the device info provider. Each chart
 * is added as a LineChart component on the first sample.
 */
using Elravan;
using Elravan.Native;
using Elravan.Native.DeviceInfo;
using UnityEngine;

namespace Evtedor.Utils
{
	public class Charts : MonoBehaviour
	{
		private const float _updateInterval = 1f;

		private IDeviceInfoProvider _deviceInfo;

		private LineChart _fpsChart;
		private LineChart _memChart;

		private float _updateIn;

		private FpsMeter _fpsMeter;

		public void Setup( IDeviceInfoProvider deviceInfo, FpsMeter fpsMeter )
		{
			_deviceInfo = deviceInfo;
			_fpsMeter = fpsMeter;
		}

		private void Update()
		{
			if ( _deviceInfo == null )
				return;

			// _updateIn starts at 0, so the first sample is taken on the first frame after Setup,
			// then again after each second of accumulated Time.deltaTime.
			_updateIn -= Time.deltaTime;
			if ( _updateIn <= 0 )
			{
				FpsChart.AddValue( _fpsMeter.CurFps );
				MemChart.AddValue( _deviceInfo.GetUsedMemoryMb() );

				_updateIn = _updateInterval;
			}
		}

		private LineChart FpsChart
		{
			get
			{
				if ( _fpsChart == null )
				{
					_fpsChart = CreateChart();
					_fpsChart._offset = new Vector2( -225, 125 );
					_fpsChart._label = "FPS";
				}

				return _fpsChart;
			}
		}

		private LineChart MemChart
		{
			get
			{
				if ( _memChart == null )
				{
					_memChart = CreateChart();
					_memChart._offset = new Vector2( -225, 250 );
					_memChart._label = "Used mem";
				}

				return _memChart;
			}
		}

		private LineChart CreateChart()
		{
			var chart = gameObject.AddComponent<LineChart>();
			// Both charts share size, dock, material and style; only the offset and label differ,
			// and the properties above set them.
			chart._size = new Vector2( 200, 100 );
			chart._dock = new Vector2( 1.0f, 0.0f );
			chart._material = new Material("Shader \"Lines/Colored Blended\" {" +
				"SubShader { Pass {" +
				"	Blend SrcAlpha OneMinusSrcAlpha" +
				"	ZWrite Off Cull Off Fog { Mode Off }" +
				"	BindChannels {" +
				"	 Bind \"vertex\", vertex Bind \"color\", color }}}}");
			chart._lineColor = Color.white;
			chart._textStyle = new GUIStyle
			{
				normal = new GUIStyleState
				{
					textColor = Color.white
				}
			};

			chart._maxPoints = 100;

			return chart;
		}
	}
}
