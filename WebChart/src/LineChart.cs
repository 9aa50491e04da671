/*
 * Draws a chart series as a connected line. Each point's x is the center of its slot (index times
 * scaleX less half a slot) and its y is the value times scaleY. Optional markers and an offset
 * shadow line are drawn for each point, and data labels are drawn last, over the line.
 */
namespace WebChart {
	using System;
	using System.Drawing;

public class LineChart : Chart {

    public LineChart(ChartPointCollection data) : base(data) {
    }

    public LineChart() : base() {
    }

    public LineChart(ChartPointCollection data, Color color) : base(data, color) {
    }

    public override void Render(Graphics graphics, int width, int height) {
        ChartEngine engine = Engine;
        float scaleX = engine.scaleX;
        float scaleY = engine.scaleY;

        Pen pen = Line.GetPen(graphics);
        Point lastPoint = Point.Empty;
        Point currentPoint = Point.Empty;
        // Index starts at 1, so with scaleX 40 the first point is at x 20 and the second at x 60.
        // This matches the slot centers used by GetDataLabelRectangle.
        int Index = 1;
        float middle = scaleX / 2;

        // Reads the field first so that checking the shadow does not create one through the Shadow
        // getter.
        bool shadowVisible = (shadow != null && Shadow.Visible);
        
        Pen shadowPen = null;
        if(shadowVisible) {
            shadowPen = new Pen(Shadow.Color);
        }

        Point lastShadowPoint = Point.Empty;
        Point currentShadowPoint = Point.Empty;

        foreach(ChartPoint p in Data) {
            int yP = (int)(p.yvalue * scaleY);
            int xP = (int)((Index * scaleX) - middle);

            currentPoint = new Point(xP, yP);
            
            if (showLineMarkers){
				lineMarker.Render(graphics,xP,yP);	
			}
            
            if (shadowVisible) {
                currentShadowPoint = new Point(currentPoint.X + Shadow.OffsetX, currentPoint.Y + Shadow.OffsetY);
            }

            // A segment needs a previous point, so the first point only records its position.
            if(Index > 1) {
                if(shadowVisible) {
                    // The shadow segment is drawn before the main segment so that the line is
                    // painted over its shadow.
                    graphics.DrawLine(shadowPen, lastShadowPoint, currentShadowPoint);
                }
                graphics.DrawLine(pen, lastPoint, currentPoint);
            }

            lastPoint = currentPoint;
            if(shadowVisible) {
                lastShadowPoint = currentShadowPoint;
            }
            
            Index++;
        }

        if(shadowVisible) {
            shadowPen.Dispose();
        }
        pen.Dispose();
    
        // Labels are rendered after all lines so that they stay on top of them.
        if(dataLabels.visible) {
            RenderDataLabels(graphics);
        }
    }
}}
