using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CommonComponents
{
	public partial class PictureGridControl : UserControl
	{
		#region PUBLIC_METHODS

		/// <summary>
		/// Inserisce sul dataRow il nome dei file di 
		/// immagine da visualizzare
		/// </summary>
		/// <param name="dt">Datatable da caricare</param>
		public void IconName(ref DataTable dt)
		{
			// Inserisce il campo statico per il File Name
			dt.Columns.Add("FileName", typeof(string));

			// Inserisce tutti gli elementi dell'array nel DataTable
			String[,] FileNames;
			// This adds one row per name in row-major order: 5 x 4 names give 20 rows. The
			// "FileName" column is added first, so a table that already has it is rejected.
			FileNames = this.BitMapName;
			int FileNameHigh = FileNames.GetUpperBound(0);
			int FileNameWide = FileNames.GetUpperBound(1);
			for (int i = FileNames.GetLowerBound(0); i <= FileNameHigh; i++)
			{
				for (int j = FileNames.GetLowerBound(1); j <= FileNameWide; j++)
				{
					String FileName = FileNames[i, j];
					DataRow row = dt.NewRow();
					row["FileName"] = FileName;
					dt.Rows.Add(row);
				}
			}
		}

		public void SetPictDimension(int Screen, int i_width, int i_height)
		{
			foreach (Control C in tableImgPanel.Controls)
			{
				// Screen 0 uses row 0 of ImageDimensions and any other value uses row 1. Only
				// PictureBoxes are resized. For example, width 96 with [0,1] = 4 and [0,0] = 3
				// gives 128, and the int cast truncates fractions.
				if (Screen == 0)
				{
					if (C is PictureBox)
					{
						C.Width = (int)((float)(i_width * CommonResources.SYRIMEXScreenDimension.ImageDimensions[0, 1]) /
								 CommonResources.SYRIMEXScreenDimension.ImageDimensions[0, 0]);
						C.Height = (int)((float)(i_height * CommonResources.SYRIMEXScreenDimension.ImageDimensions[0, 3]) /
								  CommonResources.SYRIMEXScreenDimension.ImageDimensions[0, 2]);
					}
				}
				else
				{
					if (C is PictureBox)
					{
						C.Width = (int)((float)(i_width * CommonResources.SYRIMEXScreenDimension.ImageDimensions[1, 1]) / 
								 CommonResources.SYRIMEXScreenDimension.ImageDimensions[1, 0]);
						C.Height = (int)((float)(i_height * CommonResources.SYRIMEXScreenDimension.ImageDimensions[1, 3]) / 
								  CommonResources.SYRIMEXScreenDimension.ImageDimensions[1, 2]);
					}
				}
			}
		}

		/// <summary>
		/// Rimuove lo sfondo, definito tramite bordo nella sorgente,
		/// trasformandolo in trasparente (Alpha)
		/// </summary>
		/// <param name="C">Controllo sorgente</param>
		private void RemoveBackground(Control C)
		{
			// The background is first scaled to the box size. Opaque pure-black pixels then become
			// transparent, and the last column and last row are always cleared. The box must
			// already have a BackgroundImage.
			PictureBox p = C as PictureBox;
			Size s = new Size(p.Width, p.Height);
			Bitmap background = new Bitmap(p.BackgroundImage, s);
			p.BackgroundImage = null;
			for (int x = 0; x < s.Width-1; x++)
			{
				for (int y = 0; y < s.Height-1; y++)
				{
					if (background.GetPixel(x, y) == Color.FromArgb(255, 0, 0, 0))
					{
						background.SetPixel(x, y, Color.Transparent);
					}
				}
				background.SetPixel(x, s.Height-1, Color.Transparent); //Set the pixel colour to transparent colour
			}
			// This also covers the last column, which the first loop does not reach.
			for (int y = 0; y < s.Height; y++)
			{
				background.SetPixel(s.Width-1, y, Color.Transparent);
			}
			p.BackgroundImage = background;
		}
		
		/// <summary>
		/// Effettua una selezione dagli elementi in input basandosi
		/// sui nomi previsti di ogni riga dell'array
		/// </summary>
		/// <param name="i_row">Riga corrente</param>
		/// <param name="i_display">Lista di input iniziale</param>
		/// <returns>Sottolista della lista d'ingresso</returns>
		public List<s_DISPLAY_IMAGE> SetPictSubList(int i_row, List<s_DISPLAY_IMAGE> i_display)
		{
			List<s_DISPLAY_IMAGE> res = new List<s_DISPLAY_IMAGE>();
			for (int i_column = 0; i_column < BitMapName.GetLength(1); i_column++)
			{
				// Names match case-insensitively with the extension ignored, and the first match
				// wins. First throws if a name has no image. i_row must be 0 to 4.
				int i = i_display.IndexOf(i_display.First(x => string.Compare(Path.GetFileNameWithoutExtension(x.ImageName),BitMapName[i_row, i_column],true) == 0));
				res.Add(i_display[i]);
			}
			return res;
		}

		/// <summary>
		/// Disegna la Matrice di Immagini rappresentata dai pictuteBox nel Panel
		/// </summary>
		/// <param name="i_images">Immagini da disegnare</param>
		public void DisplayImage(List<s_DISPLAY_IMAGE> i_images)
		{
			for (int column = 0; column < tableImgPanel.ColumnCount; column++)
			{
				// Pictures sit in table rows 0 and 2 and labels in rows 1 and 3, hence the step of
				// 2.
				for (int row = 0; row < tableImgPanel.RowCount; row = row+2)
				{
					Control C = tableImgPanel.GetControlFromPosition(column, row);
					// Images are taken column by column: (0,0)->0, (0,2)->1, (1,0)->2, (1,2)->3.
					// The list needs at least four entries.
					C.BackgroundImage = i_images[2*column+row/2].ImageData;
					C.BackgroundImageLayout = ImageLayout.Stretch;
					RemoveBackground(C);
				}
			}
		}

		/// <summary>
		/// Carica l'immagine di Background per la picturebox individuata dai
		/// parametri d'input
		/// </summary>
		/// <param name="image">Immagine caricata</param>
		/// <param name="p">Posizione d'interesse</param>
		public void SubsImage(Image image, PictClickArgs p)
		{
			// X is the table column and Y the table row (0 or 2), as set by the click handlers. No
			// background removal happens here.
			Control C = tableImgPanel.GetControlFromPosition(p.pictControlPosition.X, p.pictControlPosition.Y);
			C.BackgroundImage = image;
			C.BackgroundImageLayout = ImageLayout.Stretch;
		}

		/// <summary>
		/// Carica l'immagine di Background sul controllo d'ingresso
		/// </summary>
		/// <param name="image">Immagine caricata</param>
		/// <param name="PCT">Controlo di interesse</param>
		public void SubsBackground(Image image, Control PCT)
		{
			PCT.BackgroundImage = image;
			PCT.BackgroundImageLayout = ImageLayout.Stretch;
		}

		#endregion

		#region PUBLIC_VARIABLES

		/// <summary>
		/// Each row is one set of four names, one per grid cell in DisplayImage order.
		/// </summary>
		public String[,] BitMapName =
		{ 
			{"Cmmnu01", "Cmmnu02", "Cmmnu03", "Cmmnu04"},
			{"Cmtun01", "Cmtun02", "Cmtun03", "Cmtun04"},
			{"Cmmng01", "Cmmng02", "Cmmng03", "Cmmng04"},
			{"Cmstp01", "Cmstp02", "Cmstp03", "Cmstp04"},
			{"Cmdia01", "Cmdia02", "Cmdia03", "Cmdia04"}
		};
		
		#endregion

		#region EVENTS

		/// <summary>
		/// Effettuato il click sul pictureBox.
		/// </summary>
		public event PictChangeRequestHandler PictChangeRequest;

		/// <summary>
		/// Effettuato il click sul background del TableLayout.
		/// </summary>
		public event BackChangeRequestHandler BackChangeRequest;
		
		#endregion

		public class s_DISPLAY_IMAGE
		{
			public string ImageName { get; set; } // name of the image file
			public Size OriginalSize { get; set; } // original dimension of the image
			public Bitmap ImageData { get; set; } // image content
		}

		public class PictClickArgs : EventArgs
		{
			public Point pictControlPosition { get; set; } // position of the pressed picturebox
			public Size pictControlSize { get; set; } // dimension of the picturebox
		}

		public class BackClickArgs : EventArgs
		{
			public int backControlSize { get; set; }
		}
		
		public delegate void PictChangeRequestHandler(Object sender, PictClickArgs args);
		public delegate void BackChangeRequestHandler(Object sender, BackClickArgs args);

		public PictureGridControl()
		{
			InitializeComponent();
		}

		#region DERIVED_METHODS
		
		/// <summary>
		/// Gestisce la pressione dell'immagine in alto a sinistra del panel
		/// </summary>
		private void pictBoxTopLeft_Click(object sender, EventArgs e)
		{
			// Crea i parametri di input.
			PictClickArgs arg = new PictClickArgs();
			arg.pictControlPosition = new Point(0, 0);
			OnPictChangeRequest(arg);
		}
		
		/// <summary>
		/// Gestisce la pressione dell'immagine in alto a destra del panel
		/// </summary>
		private void pictBoxTopRight_Click(object sender, EventArgs e)
		{
			// Crea i parametri di input.
			PictClickArgs arg = new PictClickArgs();
			arg.pictControlPosition = new Point(1, 0);
			OnPictChangeRequest(arg);
		}

		/// <summary>
		/// Gestisce la pressione dell'immagine in basso a sinistra del panel
		/// </summary>
		private void pictBoxBottomLeft_Click(object sender, EventArgs e)
		{
			// Crea i parametri di input.
			PictClickArgs arg = new PictClickArgs();
			// Row 2 is the table row of the lower pictures, because row 1 holds the labels.
			arg.pictControlPosition = new Point(0, 2);
			OnPictChangeRequest(arg);
		}
		
		/// <summary>
		/// Gestisce la pressione dell'immagine in basso a destra del panel
		/// </summary>
		private void pictBoxBottomRight_Click(object sender, EventArgs e)
		{
			// Crea i parametri di input.
			PictClickArgs arg = new PictClickArgs();
			arg.pictControlPosition = new Point(1, 2);
			OnPictChangeRequest(arg);
		}

		/// <summary>
		/// Gestisce la click sul background del TableLayout
		/// </summary>
		private void tableImgPanel_Click(object sender, EventArgs e)
		{
			// Crea i parametri di input.
			BackClickArgs arg = new BackClickArgs();
			// This is the only value ever sent by this control.
			arg.backControlSize = 1;
			OnBackChangeRequest(arg);
		}

		#endregion

		#region EVENT_INVOCATOR

		/// <summary>
		/// Gestisce l'evento di richiesta selezione
		/// per ogni picturebox
		/// </summary>
		protected void OnPictChangeRequest(PictClickArgs args)
		{
			// With no subscribers, the click is ignored.
			if (this.PictChangeRequest != null)
			{
				// Richiama il gestore dell'evento
				this.PictChangeRequest(this, args);
			}
		}

		protected void OnBackChangeRequest(BackClickArgs args)
		{
			if (this.BackChangeRequest != null)
			{
				// Richiama il gestore dell'evento
				this.BackChangeRequest(this, args);
			}
		}
		
		#endregion
	}
}
