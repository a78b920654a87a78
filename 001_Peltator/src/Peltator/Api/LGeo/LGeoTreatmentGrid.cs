using System;
using System.Collections.Generic;


namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Beschreibt das Grid zur Applikationskarte
    /// </summary>
    public class LGeoTreatmentGrid : ILGeoObject
    {
        private bool m_IsInit;
        private int m_NumRows;
        private int m_NumColumns;
        private double m_CellNorthSize;
        private double m_CellEastSize;
        /// <summary>
        /// Holds one zone index per cell, stored row by row: the cell at column c, row r sits at r
        /// * NumColumns + c. It is null until InitGrid.
        /// </summary>
        private byte[] m_Cells;
        private LGeoBoundbox m_Boundbox = new LGeoBoundbox();

        public List<String> DeviceElementIdRefs = new List<string>();
        public LGeoAttributeMap Attributes = new LGeoAttributeMap();

        public List<LGeoTreatmentZone> TreatmentZones = new List<LGeoTreatmentZone>();

        public LGeoTreatmentGrid()
        {
            m_IsInit = false;
            m_Cells = null;
        }

        /// <summary>
        /// Shares the cell array, bound box and lists with the source, so writing a cell or adding
        /// a zone through one grid shows in the other.
        /// </summary>
        public LGeoTreatmentGrid(LGeoTreatmentGrid grid)
        {
            m_IsInit = grid.m_IsInit;
            m_Boundbox = grid.m_Boundbox;
            m_NumRows = grid.m_NumRows;
            m_NumColumns = grid.m_NumColumns;
            m_CellNorthSize = grid.m_CellNorthSize;
            m_CellEastSize = grid.m_CellEastSize;
            m_Cells = grid.m_Cells;
            DeviceElementIdRefs = grid.DeviceElementIdRefs;
            Attributes = grid.Attributes;
            TreatmentZones = grid.TreatmentZones;
        }

        #region Properties

        /// <summary>
        /// Wurde das OGrid mit Werten gefüllt
        /// </summary>
        public bool IsInit
        {
            get { return m_IsInit; }
        }

        /// <summary>
        /// Anzahl RowSpalten
        /// </summary>
        public int NumRows
        {
            get { return m_NumRows; }
        }

        /// <summary>
        /// Anzahl Spalten
        /// </summary>
        public int NumColumns
        {
            get { return m_NumColumns; }
        }

        /// <summary>
        /// Die Zellenhöhe (in360000, WA_CellSize)
        /// </summary>
        public double CellHeight
        {
            get { return m_CellNorthSize; }
        }

        /// <summary>
        /// Zellbreite
        /// </summary>
        public double CellWidth
        {
            get { return m_CellEastSize; }
        }

        /// <summary>
        /// Boundbox des Kollektion
        /// </summary>
        public LGeoBoundbox BoundBox
        {
            get { return m_Boundbox; }
            set { m_Boundbox = value; }
        }

        /// <summary>
        /// Gibt das Zellenarray zurück
        /// </summary>
        public byte[] Cells
        {
            get { return m_Cells; }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Initalisiert das LGeoGrid
        /// </summary>
        /// <param name="minNorthPosition">Lat Position der linken unteren Ecke</param>
        /// <param name="minEastPosition">Lon Position der linken unteren Ecke</param>
        /// <param name="cellNorthSize">Zellenhöhe in 360000</param>
        /// <param name="cellEastSize">Zellbreite in 360000</param>
        /// <param name="numColumns">Anzahl der Spalten</param>
        /// <param name="numRows">ANzahl der Zeilen</param>
        public bool InitGrid(Double minNorthPosition, Double minEastPosition, Double cellNorthSize,
                            Double cellEastSize, Int32 numColumns, Int32 numRows)
        {
            m_NumRows = numRows;
            m_NumColumns = numColumns;
            m_CellNorthSize = cellNorthSize;
            m_CellEastSize = cellEastSize;
            // The box spans numColumns cells east and numRows cells north from the lower-left
            // corner. For example, minEast 10 with 4 columns of 0.5 gives 10 to 12.
            m_Boundbox.Set(minEastPosition, minEastPosition + (numColumns * cellEastSize), minNorthPosition, minNorthPosition + (numRows * cellNorthSize));

            // A new array is zero-filled, so every cell points at zone 0 until it is set. A
            // negative product throws OverflowException.
            m_Cells = new byte[numColumns * numRows];

            if (m_Cells != null)
                m_IsInit = true;
            return m_IsInit;
        }

        /// <summary>
        /// Uninitialisiert den OGRID
        /// </summary>
        public void UnInit()
        {
            // Leaves the row and column counts, cell sizes and bound box as they were.
            if (m_Cells != null)
            {
                m_Cells = null;
            }
            m_IsInit = false;
        }

        /// <summary>
        /// Gibt die interne Indexversion einer Zelle (treatmentZones)
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public Byte GetZoneIndex(Int32 column, Int32 row)
        {
            return m_Cells[GetCellIndex(column, row)];
        }

        /// <summary>
        /// Gibt die Zone an der bestimmten Row und Column zurück
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        public LGeoTreatmentZone GetZone(Int32 column, Int32 row)
        {
            // The stored byte indexes TreatmentZones, and a value at or past its Count throws
            // ArgumentOutOfRangeException. Before InitGrid, the null cell array throws
            // NullReferenceException.
            return TreatmentZones[Convert.ToInt32(GetZoneIndex(column, row))];
        }

        /// <summary>
        /// Setzt die interne ID einer Zelle
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        public void SetZoneIndex(Int32 column, Int32 row, Byte index)
        {
            m_Cells[GetCellIndex(column, row)] = index;
        }

        /// <summary>
        /// Setzt ein ganze Zeile im Grid
        /// </summary>
        /// <param name="row">Index der Zeile</param>
        /// <param name="pData">Zellen-Daten der Zeile</param>
        public void SetZoneRow(Int32 row, Byte[] pData)
        {
            // Copies at most NumColumns bytes; shorter data leaves the rest of the row unchanged.
            for (Int32 i = 0; i < m_NumColumns && i < pData.Length; i++)
            {
                m_Cells[row * m_NumColumns + i] = pData[i];
            }
        }

        public void SetZones(Byte[] pData)
        {
            Int32 Count = m_NumColumns * m_NumRows;
            // Copies min(NumRows * NumColumns, pData.Length) bytes from the start; cells beyond
            // short data keep their values.
            for (Int32 i = 0; i < Count && i < pData.Length; i++)
            {
                m_Cells[i] = pData[i];
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Berechnet den Index in der Zellenschleife
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private Int32 GetCellIndex(Int32 column, Int32 row)
        {
            // Neither argument is checked against the grid size; only the array bound is enforced.
            // For example, with 4 columns, column 1 of row 2 gives 9.
            return (row * m_NumColumns) + column;
        }
        #endregion

        #region ILGeoObject Members

        public LGeoObjectType GetTyp()
        {
            return LGeoObjectType.lgeoTreatmentGrid;
        }

        #endregion
    }
}
